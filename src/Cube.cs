using UnityEngine;

/// <summary>
/// Voxel class.
/// </summary>
public sealed class Cube
{
    public enum BlockFace : byte   //  flaf koji govori koja je strana teksture ,,buduca da je prostorna i stvara kub sa 6 strana'' 
    {
        Top,
        Side,
        Bottom
    }

    /// <summary>
    /// ID of voxel.
    /// </summary>
    short id;

    /// <summary>
    /// X coordinate.
    /// </summary>
    byte x;

    /// <summary>
    /// Y coordinate.
    /// </summary>
    byte y;

    /// <summary>
    /// Z coordinate.
    /// </summary>
    byte z;

    /// <summary>
    /// Constructor.
    /// </summary>
    public Cube()
    {
        // Set block ID to null type.
        id = 0;
    }

    /// <summary>
    /// Gets or sets block ID.
    /// </summary>
    public short Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    /// <summary>
    /// Gets or sets the X coordinate.
    /// </summary>
    public byte X
    {
        get
        {
            return x;
        }
        set
        {
            x = value;
        }
    }

    /// <summary>
    /// Gets or sets the Y coordinate.
    /// </summary>
    public byte Y
    {
        get
        {
            return y;
        }
        set
        {
            y = value;
        }
    }

    /// <summary>
    /// Gets or sets the Z coordinate.
    /// </summary>
    public byte Z
    {
        get
        {
            return z;
        }
        set
        {
            z = value;
        }
    }
}
