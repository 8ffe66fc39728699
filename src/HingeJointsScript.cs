using UnityEngine;

/// <summary>
/// At start, gathers every HingeJoint2D on this object and its children.
/// </summary>
public class HingeJointsScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        HingeJoint2D[] joints = gameObject.GetComponentsInChildren<HingeJoint2D>();

        for (int i = 0; i < joints.Length; i++)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
