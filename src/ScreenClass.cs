/*
 * Computes a rectangle inside the main camera's orthographic view, shrunk by contagemX and
 * contagemY and centered on the world origin, and tests positions against it. Start stores the
 * instance in the static screen field and calls DefinePontos, which runs calculos and then sets
 * the corners; CheckDentro and VetorPosRandom read those corners. CheckDentro also leaves a return
 * point in vetorVolta, which GetVetorVolta hands out.
 */
using UnityEngine;

public class ScreenClass : MonoBehaviour
{
    private float s_heightOrtho;
    private float s_widthOrtho;

    public static ScreenClass screen;

    public float s_height;
    public float contagemY;
    public float contagemX;

    private Vector3 pontoP1;
    private Vector3 pontoP2;
    private Vector3 random;

    private Vector3 vetorVolta;

    void Start()
    {
        screen = this;
        DefinePontos();
        s_height = Screen.height;
    }

    // Update is called once per frame
    void Update()
    {
    }

    //Considera metade da tela em Y e X
    public void DefinePontos()
    {
        calculos();
        pontoP1 = new Vector2(-s_widthOrtho, s_heightOrtho);
        pontoP2 = new Vector2(-pontoP1.x, -pontoP1.y);
    }

    public void calculos()
    {
        s_heightOrtho = Camera.main.orthographicSize;
        // Each unit of contagemY removes 4% of the half-height: with orthographicSize 5 and
        // contagemY 5, 5 - 5*5/25 gives 4.
        s_heightOrtho -= s_heightOrtho * contagemY / 25;
        s_widthOrtho = Camera.main.orthographicSize * Screen.width / Screen.height;
        // Half-width follows the screen aspect, and each unit of contagemX removes 8%: size 5 on
        // 1920x1080 gives about 8.89, and contagemX 2.5 trims that to about 7.11.
        s_widthOrtho -= s_widthOrtho * contagemX / 12.5f;


    }

    public Vector3 GetVetorVolta()
    {
        return vetorVolta;
    }

    public bool CheckDentro(Vector3 posPlayer)
    {
        bool raioX = false, raioY = false;
        float quebraX = 0, quebraY = 0;
        //PontoP1 = Y / -X
        //PontoP2 = -Y / X

        //Se for maior que 0 X / Y, fica com a distância do X / Y 
        if (posPlayer.x < 0)
        {
            if (posPlayer.x < pontoP1.x)
            {
                quebraX = pontoP1.x;
                raioX = true;
            }
        }
        else if (posPlayer.x > pontoP2.x)
        {
            quebraX = pontoP2.x;
            raioX = true;
        }

        if (posPlayer.y < 0)
        {
            if (posPlayer.y < pontoP2.y)
            {
                quebraY = pontoP2.y;
                raioY = true;
            }
        }
        else if (posPlayer.y > pontoP1.y)
        {
            quebraY = pontoP1.y;
            raioY = true;
        }
        // Within 1 unit of pontoP1, both flags are cleared, so such a point counts as inside.
        if (Vector3.Distance(posPlayer, pontoP1) < 1)
        {
            raioX = false;
            raioY = false;
        }
        if (raioX && !raioY)
        {
            quebraY = posPlayer.y;
        }

        if (!raioX && raioY)
        {
            quebraX = posPlayer.x;
        }

        // vetorVolta keeps the axes that are in range and snaps the others to the edge: with
        // corners (-7,4) and (7,-4), a player at (9,2) gives (7,2,1) and a false result.
        if (!raioX && !raioY)
        {
            quebraX = posPlayer.x;
            quebraY = posPlayer.y;
            vetorVolta = posPlayer;
        }
        else
            vetorVolta = new Vector3(quebraX, quebraY, 1f);
        

        if (raioX || raioY) return false;

        return true;
    }

    public Vector3 VetorPosRandom()
    {
        float randomX = Random.Range(pontoP1.x, pontoP2.x);
        float randomY = Random.Range(pontoP1.y, pontoP2.y);

        //Só retorna se estiver dentro
        if (CheckDentro(new Vector3(randomX, randomY, 1)))
            random = new Vector3(randomX, randomY, 1);
        return random;
    }

    public Vector3 GetVetorRandom()
    {
        var pos = VetorPosRandom();
        return pos;
    }

    public Vector3 GetPontoP1()
    {
        return pontoP1;
    }

    public Vector3 GetPontoP2()
    {
        return pontoP2;
    }
    
}
