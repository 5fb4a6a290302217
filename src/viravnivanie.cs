using UnityEngine;

/// <summary>
/// Holds the object at the z it started with.
/// </summary>
public class viravnivanie : MonoBehaviour
{
    public float pologenieZ;
    // Start is called before the first frame update
    void Start()
    {
        pologenieZ = transform.position.z;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, pologenieZ);
    }
}
