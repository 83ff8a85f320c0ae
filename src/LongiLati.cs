/*
 * Turns a world position into integer grid coordinates held in the public x, y and z. The public
 * SetNoPhzx overloads print each value with nine decimals in the invariant culture and keep the
 * text before the point, which truncates toward zero. They then store the results through Set.
 */
using UnityEngine;
using System;
using System.Globalization;

public class LongiLati
{
    public int x;
    public int y;
    public int z;

    public LongiLati() { }

    public LongiLati(float xT, float yT, float zT)
    {
        SetNoPhzx(xT, yT, zT);
    }

    public LongiLati(Vector3 position)
    {
        SetNoPhzx(position);
    }

    private void Set(float xT, float yT, float zT)
    {
        x = (int)xT;
        z = (int)zT;
        y = (int)yT;
    }

    /// <summary>
    /// Unlike SetNoPhzx, this overload rounds to the nearest integer with Mathf.RoundToInt.
    /// </summary>
    private void Set(Vector3 position)
    {
        Set(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
    }


    public void SetNoPhzx(Vector3 position)
    {
        // Example: 3.7 prints as "3.700000000" and gives 3, while -0.4 prints as "-0.400000000",
        // whose "-0" converts to 0. Convert.ToInt32 throws if the whole part is outside the int
        // range.
        string xText = (position.x).ToString("F9", CultureInfo.InvariantCulture);
        string[] xParts = xText.Split('.');
        int xWhole = Convert.ToInt32(xParts[0]);

        string yText = (position.y).ToString("F9", CultureInfo.InvariantCulture);
        string[] yParts = yText.Split('.');
        int yWhole = Convert.ToInt32(yParts[0]);

        string zText = (position.z).ToString("F9", CultureInfo.InvariantCulture);
        string[] zParts = zText.Split('.');
        int zWhole = Convert.ToInt32(zParts[0]);

        Set(xWhole, yWhole, zWhole);
    }

    public void SetNoPhzx(float xT, float yT, float zT)
    {
        string xText = (xT).ToString("F9", CultureInfo.InvariantCulture);
        string[] xParts = xText.Split('.');
        int xWhole = Convert.ToInt32(xParts[0]);

        string yText = (yT).ToString("F9", CultureInfo.InvariantCulture);
        string[] yParts = yText.Split('.');
        int yWhole = Convert.ToInt32(yParts[0]);

        string zText = (zT).ToString("F9", CultureInfo.InvariantCulture);
        string[] zParts = zText.Split('.');
        int zWhole = Convert.ToInt32(zParts[0]);

        Set(xWhole, yWhole, zWhole);
    }
}
