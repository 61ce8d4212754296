using System;

/// <summary>
/// An obstacle generator that makes random shapes
/// </summary>
public interface IRandomGenerator
{
    event Action ShapeCreated;
}
