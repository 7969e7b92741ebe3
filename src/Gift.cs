using UnityEngine;

/// <summary>
/// El regalo que aparece mientras se busca. Trae un huevo elegido de antemano; al tocarlo se lo
/// entrega a ManagerGame, se esconde, se vuelve a posicionar y espera otros 30 a 60 s.
/// </summary>
public class Gift : MonoBehaviour
{
    public ManagerGame mg;
    int egg;

    //Elige el huevo del regalo entre los que tienen boton
    public void SelectGift()
    {
        egg = Random.Range(0, mg.buttonsEggs.Length);
    }

    void Update()
    {
        //Deteccion del touch sobre el regalo
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray raycast = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit raycastHit = new RaycastHit();
                if (Physics.Raycast(raycast, out raycastHit) && raycastHit.transform.gameObject == gameObject)
                {
                    mg.EggCatch(egg);
                    gameObject.SetActive(false);
                    mg.GiftPos();
                    mg.timeCreateGift = Random.Range(30f, 60f);
                    SelectGift();
                }
            }
        }
    }
}
