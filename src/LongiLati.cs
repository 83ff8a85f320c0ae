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

    private void Set(Vector3 position)
    {
        Set(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
    }


    public void SetNoPhzx(Vector3 position)
    {
        string x1 = (position.x).ToString("F9", CultureInfo.InvariantCulture);
        string[] words = x1.Split('.');
        int x2 = Convert.ToInt32(words[0]);

        string y1 = (position.y).ToString("F9", CultureInfo.InvariantCulture);
        string[] words1 = y1.Split('.');
        int y2 = Convert.ToInt32(words1[0]);

        string z1 = (position.z).ToString("F9", CultureInfo.InvariantCulture);
        string[] words2 = z1.Split('.');
        int z2 = Convert.ToInt32(words2[0]);

        Set(x2, y2, z2);
    }

    public void SetNoPhzx(float xT, float yT, float zT)
    {
        string x1 = (xT).ToString("F9", CultureInfo.InvariantCulture);
        string[] words = x1.Split('.');
        int x2 = Convert.ToInt32(words[0]);

        string y1 = (yT).ToString("F9", CultureInfo.InvariantCulture);
        string[] words1 = y1.Split('.');
        int y2 = Convert.ToInt32(words1[0]);

        string z1 = (zT).ToString("F9", CultureInfo.InvariantCulture);
        string[] words2 = z1.Split('.');
        int z2 = Convert.ToInt32(words2[0]);

        Set(x2, y2, z2);
    }
}
