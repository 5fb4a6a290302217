/*
 * Mobile input: each frame reads the on-screen joystick, clamps both axes to [-1, 1] and writes
 * them to upravlenieIgrokom.move on the same object. The attack and projectile methods use that
 * component's kudasmotrit as the direction for spawned fireballs and arrows.
 */
using UnityEngine;

using UnityEngine.Rendering;
using UnityEngine.UI;

public class mobilUpravlenie : MonoBehaviour
{
    public Vector2 dvigenie;

    [SerializeField] 
    private float Speed;

    public VariableJoystick variableJoystick;

    public bool imeetsyMech;
    public bool imeetsyMolot;

    public GameObject ogneniiSharPrefab;
    public GameObject strelaPrefab;
    public void napolnenieOrugiem()
    {
        if(imeetsyMech == false)
        {
            return;
        }
    }
    public void udarOrugiemPresed()
    {
        // The hammer takes precedence; the sword plays only without it and disables this object's
        // box collider first.
        if (imeetsyMech == true && imeetsyMolot == false)
        {
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<Animator>().Play("dvoinoiUdarMechem");
        }
        if (imeetsyMolot)
        {
            GetComponent<Animator>().Play("udarMolotom");
        }
    }
    public void kidaetOgneniishar()
    {
       // The fireball appears at the player, named ogon; ogneniiSharScript reduces the copied
       // direction to its sign.
       GameObject shar =  Instantiate(ogneniiSharPrefab);
        shar.name = "ogon";
       shar.transform.position = transform.position;
        shar.GetComponent<ogneniiSharScript>().napravleniePoleta = GetComponent<upravlenieIgrokom>().kudasmotrit;
    }
    public void strelyetIzLuka()
    {
        GameObject strela =  Instantiate(strelaPrefab);
        strela.transform.position = transform.position;
        strela.GetComponent<strelaScript>().napravleniePoletastreli= GetComponent<upravlenieIgrokom>().kudasmotrit;
    }
    void Update()
    {
        
        dvigenie.x = variableJoystick.Horizontal ;
        dvigenie.y = variableJoystick.Vertical ;
        // Example: a joystick value of 1.2 becomes 1, and -1.3 becomes -1.
        if (dvigenie.x > 1)
        {
            dvigenie.x = 1;
        }
        if (dvigenie.x < -1)
        {
            dvigenie.x = -1;
        }
        if(dvigenie.y > 1)
        {
            dvigenie.y = 1;
        }
        if(dvigenie.y < -1)
        {
            dvigenie.y = -1;
        }
        GetComponent<upravlenieIgrokom>().move = dvigenie;
    }
}
