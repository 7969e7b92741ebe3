using UnityEngine;

/// <summary>
/// Incuba los huevos guardados en InIncubators. Cada huevo nace cuando pasaron hatchTime
/// segundos de juego (totalTimeGame) desde que entro, guardado en IncubatorTime + n, asi el
/// tiempo cuenta entre partidas. Al nacer, su boton muestra end[n] y el especial n se guarda
/// una sola vez.
/// </summary>
public class IncubatorControl : MonoBehaviour
{
    //Sprites de los huevos ya nacidos
    public Sprite[] end;
    public float hatchTime;

    ManagerGame managerGame;

    void Start()
    {
        managerGame = GetComponent<ManagerGame>();
    }

    void Update()
    {
        float timeInGame = float.Parse(managerGame.totalTimeGame);
        string[] listIncubator = PlayerPrefs.GetString("InIncubators").Split(',');

        for (int i = 1; i < listIncubator.Length; i++)
        {
            int num = int.Parse(listIncubator[i]);

            //Guarda cuando entro el huevo a la incubadora
            if (PlayerPrefs.GetString("IncubatorTime" + num) == string.Empty)
            {
                PlayerPrefs.SetString("IncubatorTime" + num, managerGame.totalTimeGame);
            }

            //Ya nacio si paso el tiempo o si su especial ya esta guardado (el tiempo se guarda cada 10 s)
            bool hatched = timeInGame - float.Parse(PlayerPrefs.GetString("IncubatorTime" + num)) >= hatchTime || SpecialSaved(num);
            if (hatched && managerGame.buttonsEggs[num].image.sprite != end[num])
            {
                Hatch(num);
            }
        }
    }

    //Nace el huevo: cambia su sprite, saca la incubadora y guarda el especial si no estaba
    void Hatch(int n)
    {
        managerGame.buttonsEggs[n].image.sprite = end[n];
        managerGame.incubatorImage[n].SetActive(false);

        if (SpecialSaved(n) == false)
        {
            managerGame.SpecialsSave(n);
            managerGame.imageBtnSpecials.SetActive(true);
        }
    }

    bool SpecialSaved(int n)
    {
        bool isInside = false;

        string[] listSpecials = PlayerPrefs.GetString("Specials").Split(',');
        for (int i = 1; i < listSpecials.Length; i++)
        {
            if (n == int.Parse(listSpecials[i]))
            {
                isInside = true;
            }
        }
        return isInside;
    }
}
