/// <summary>
/// This class is used to create simple obstacle shapes
/// </summary>
public class SimpleObstacleShapeGenerator : ShapeGenerator
{
    private void Start()
    {
        gridPoints = MyGrid.GetGridPoints(2);
        AddChlidren();
        CreateShape();
    }
    /// <summary>
    /// This Method is used to create obstacle shapes
    /// </summary>
    public override void CreateShape()
    {
        var childrenCount = transform.childCount;
        for (var i = 0; i < childrenCount; i++)
        {
            var child = transform.GetChild(i);
            // The object needs no more children than there are grid points.
            child.localPosition = gridPoints[i];
            child.gameObject.SetActive(true);
        }
    }
}
