using UnityEngine;


public class AutoFlipManager : MonoBehaviourHelper
{
    /// <summary>
    /// Automatic flip behaviours kept here for other scripts to use.
    /// </summary>
    public AutoFlipScript[] autoFlipList;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
}
