/*
 * After each collect animation finishes, steps a count clamped to 1 through 5 and pushes it to the
 * shape's number display and to the progress bar.
 */
using UnityEngine;

public class CubeCollect : MonoBehaviour
{
    ProgressBarController progressBar;
    CollectableShapeController shapeController;

    int index;
    #region UNITY_FUNCTIONS
    void Start()
    {
        shapeController = GetComponent<CollectableShapeController>();
        progressBar = ProgressBarController.Instance;

        // animation complete subscription
        GetComponent<CollectableAnimation>().AnimationCompleted += ()
        =>
        {
            index++;
            // The first completion gives 1; from the fifth on it stays at 5.
            index = Mathf.Clamp(index, 1, 5);
            shapeController.UpdateNumber(index);
            progressBar.UpdateProgressBar(index);
        };
    }
    #endregion
}
