/*
 * Switches on the child objects listed for one display state of a progress marker; Init activates,
 * and never deactivates, the objects of the first inspector layout whose state matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionProgressBarPart : MonoBehaviour
{
    public enum ProgressPartState
    {
        Empty,
        EmptyGreen,
        Full,
        FullFirst,
        FullGreen
    }

    [Serializable]
    public class StateLayout
    {
        public ProgressPartState state;
        public List<GameObject> activeGameOjects;
    }

    [SerializeField] private List<StateLayout> _layouts;

    public void Init(ProgressPartState state)
    {
        var layout = _layouts.Find(x => x.state == state);

        foreach (var go in layout.activeGameOjects)
        {
            go.SetActive(true);
        }
    }
}
