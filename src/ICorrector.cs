using System;

/// <summary>
/// A player shape that is corrected to fit random obstacles; the obstacles rebuild on ShapeCorrected
/// </summary>
public interface ICorrector
{
    event Action ShapeCorrected;
}
