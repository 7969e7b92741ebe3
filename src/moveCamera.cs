using UnityEngine;

/// <summary>
/// La camara sigue el giroscopio del celular. Mientras touched esta activo (la pokebola esta
/// atrapando al dino) queda quieta, asi la captura queda a la vista.
/// </summary>
public class moveCamera : MonoBehaviour
{
    public bool touched;

    void Start()
    {
        Input.gyro.enabled = true;
    }

    void Update()
    {
        if (!touched)
        {
            //El giroscopio es de mano derecha y Unity de mano izquierda; el celular vertical mira al frente
            Quaternion q = Input.gyro.attitude;
            transform.rotation = Quaternion.Euler(90f, 0f, 0f) * new Quaternion(q.x, q.y, -q.z, -q.w);
        }
    }
}
