/*
 * Draws a large CLEAN button that asks Unity to unload unused assets when it is pressed.
 */
using UnityEngine;

public class cleanuper : MonoBehaviour {

     void OnGUI()
     {
        GUILayout.Space(100);
        if (GUILayout.Button("CLEAN", GUILayout.MinWidth(100), GUILayout.MinHeight(100)))
        {
            Resources.UnloadUnusedAssets();
        }
     }
}
