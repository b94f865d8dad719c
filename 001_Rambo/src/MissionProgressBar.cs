/*
 * Builds a row of stage markers from a prefab, one marker per mission stage, and removes them
 * again. Init instantiates each marker into the container and picks its look from its index
 * relative to the current stage. It passes that look to MissionProgressBarPart and keeps the
 * marker in a list, which Clear destroys and empties.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionProgressBar : MonoBehaviour
{
    [SerializeField] private GameObject _stagePrefab;
    [SerializeField] private RectTransform _stagesContainer;

    private List<GameObject> _stages = new List<GameObject>();

    public void Init(int stagesCount, int currentStage)
    {
        for (var i = 0; i < stagesCount; i++)
        {
            var stage = _stagePrefab.InstantiateInParent(_stagesContainer);

            MissionProgressBarPart.ProgressPartState state = MissionProgressBarPart.ProgressPartState.Empty;

            // Example with four stages and currentStage 2: index 0 gets FullFirst, index 1 gets
            // Full, index 2 gets EmptyGreen and index 3 stays Empty.
            if (i == currentStage)
            {
                state = MissionProgressBarPart.ProgressPartState.EmptyGreen;
            }
            else if (i < currentStage)
            {
                if (i == 0)
                {
                    state = MissionProgressBarPart.ProgressPartState.FullFirst;
                }
                else
                {
                    state = MissionProgressBarPart.ProgressPartState.Full;
                }
            }
            else
            {
                state = MissionProgressBarPart.ProgressPartState.Empty;
            }

            stage.GetComponent<MissionProgressBarPart>().Init(state);

            _stages.Add(stage);
        }
    }

    public void Clear()
    {
        foreach(var stage in _stages)
        {
            Destroy(stage.gameObject);
        }

        _stages.Clear();
    }
}
