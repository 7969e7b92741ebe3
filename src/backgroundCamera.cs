using UnityEngine;

//Camara de fondo: PocketBall solo guarda una referencia a ella.
public class backgroundCamera : MonoBehaviour
{
}
