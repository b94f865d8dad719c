using UnityEngine;
using Elravan.Common;

/// <summary>
/// Start and Update are empty, so this component does nothing.
/// </summary>
public class Cheats : MonoBehaviour
{
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
     
    }
}
