using UnityEngine;

/// <summary>
/// Has no runtime behaviour of its own.
/// </summary>
public class KnifeFlipScript : MonoBehaviour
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
