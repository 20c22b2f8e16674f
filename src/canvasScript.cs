using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour beyond being attached.
/// </summary>
public class canvasScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
