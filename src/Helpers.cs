/*
 * Shared static state: references to the shooter avatar, main camera, weapon position object and
 * blank box, plus the voxel terrain store. The terrain is a dictionary from a three-character
 * region ID to a Country. GetCountryIDFromPos buckets a position into that ID, and
 * GetCountryCubeId, CreateCube and DeleteCube route each cube read or write through it. Grenade
 * counts are kept in PlayerPrefs, and random numbers come from one shared System.Random. The
 * references stay null until their setters run.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public static class Helpers
{
    static GameObject shooter;

    static GameObject mainCameraGO;
    static Camera mainCamera;

    static GameObject weaponPoz = null;

    static GameObject blankBox = null;

    /// <summary>
    /// Starts empty so cube calls work before SetTerenData. Once SetTerenData replaces the
    /// reference, cube edits and ClearTerenData act on the caller's dictionary.
    /// </summary>
    static Dictionary<string, Country> terenData=new Dictionary<string,Country>();

    static System.Random random = new System.Random();


    /// <summary>
    /// Zero-pads each coordinate to three digits, e.g. (5, 12, 100) gives "005012100". A coordinate
    /// outside 0..999 changes the key's length, and KeyToInts then misreads it.
    /// </summary>
    public static string KeyCountry(int tx, int ty, int tz)
    {
           
        string x = tx.ToString("D3");
        string y = ty.ToString("D3");
        string z = tz.ToString("D3");
        return x + y + z ;
    }

    /// <summary>
    /// Reads three fixed three-character slices, so "005012100" gives {5, 12, 100}. A shorter
    /// string throws from Substring, and non-digit text throws from int.Parse.
    /// </summary>
    public static int[] KeyToInts(string kljuc)
    {
        int xi = int.Parse(kljuc.Substring(0, 3));
        int yi = int.Parse(kljuc.Substring(3, 3));
        int zi = int.Parse(kljuc.Substring(6, 3));
        return new int[3] { xi, yi, zi };
    }
    
    /// <summary>
    /// Applies the same buckets as GetCountryIDFromPos to a parsed key, e.g. "020040050" gives "1",
    /// "3", "3", so "133".
    /// </summary>
    public static string GetCountryID(string kljuc)
    {
        int xi = int.Parse(kljuc.Substring(0, 3));
        int yi = int.Parse(kljuc.Substring(3, 3));
        int zi = int.Parse(kljuc.Substring(6, 3));
         string x;
             if (xi <= 15) { x = "0"; }
        else if (xi > 15 && xi < 30) { x = "1"; }
        else if (xi > 45) { x = "3"; }
        else { x = "2"; }
        string z;
        if (zi <= 15) { z = "0"; }
        else if (zi > 15 && zi < 30) { z = "1"; }
        else if (zi > 45) { z = "3"; }
        else { z = "2"; }
        string y;
        if (yi <= 15) { y = "0"; }
        else if (yi > 15 && yi < 30) { y = "1"; }
        else if (yi >= 30) { y = "3"; }
        else { y = "2"; }
        return x+y+z;
        
    }

    /// <summary>
    /// Builds the ID in x, y, z order. For x and z, up to 15 gives "0", 16–29 gives "1", 30–45
    /// gives "2" and above 45 gives "3". For y, up to 15 gives "0", 16–29 gives "1" and 30 and
    /// above gives "3". Negative values fall into "0". E.g. (10, 35, 31) gives "032".
    /// </summary>
    public static string GetCountryIDFromPos(int tx, int ty, int tz)
    {
        string x;
        if (tx <= 15) { x = "0"; }
        else if (tx > 15 && tx < 30) { x = "1"; }
        else if (tx > 45) { x = "3"; }
        else { x = "2"; }
        string z;
        if (tz <= 15) { z = "0"; }
        else if (tz > 15 && tz < 30) { z = "1"; }
        else if (tz > 45) { z = "3"; }
        else { z = "2"; }
        string y;
        if (ty <= 15) { y = "0"; }
        else if (ty > 15 && ty < 30) { y = "1"; }
        else if (ty >= 30) { y = "3"; }
        else { y = "2"; }
        return x + y + z;

    }

    public static int RandomNumber(int min, int max)
    {
        return random.Next(min, max);
    }

    /// <summary>
    /// Scales NextDouble's [0, 1) value into [min, max), e.g. min 2, max 4 and 0.25 give 2.5.
    /// </summary>
    public static float RandomNumber(float min, float max)
    {
        return min + (float)random.NextDouble() * (max - min);
    }


    public static void SetShooter(GameObject avatar)
    {
        shooter = avatar;
    }

    /// <summary>
    /// "Frag_Grenade" is saved under the key "FragGrenade", and unknown names are ignored.
    /// </summary>
    public static void SetBomb(string name, int i)
    {
        switch (name)
        {
            case "Flashbang":
                PlayerPrefs.SetInt("Flashbang", i);
                break;
            case "SmokeGrenade":
                PlayerPrefs.SetInt("SmokeGrenade", i);
                break;
            case "Frag_Grenade":
                PlayerPrefs.SetInt("FragGrenade", i);
                break;
            default:
                break;
        }
    }
    public static void SetFlashbang(int i)
    {
        if (i == 0) i = -1;
    }
    public static void SetSmokeGrenade(int i)
    {
        if (i == 0) i = -1;
    }

    public static void SetFragGrenade(int i)
    {
        if (i == 0) i = -1;
    }

    public static int GetFlashbang()
    {
        // GetInt yields 0 for a missing key, so an unset count and a stored 0 both read back as
        // 3000.
        int olovo=PlayerPrefs.GetInt("Flashbang");
        if (olovo == 0) olovo = 3000;
        return olovo;
    }

    public static int GetSmokeGrenade()
    {
        int olovo=PlayerPrefs.GetInt("SmokeGrenade");
        if (olovo == 0) olovo = 3000;
        return olovo;
    }
    public static int GetFragGrenade()
    {
        int olovo = PlayerPrefs.GetInt("FragGrenade");
        if (olovo == 0) olovo = 3000;
        return olovo;
    }


    public static GameObject GetShooter()
    {
        return shooter;
    }

    public static void SetMainCameraGO(GameObject kamera)
    {
        mainCameraGO = kamera;
    }

    public static GameObject GetMainCameraGO()
    {
        return mainCameraGO;
    }


    public static GameObject WeaponPoz
    {
        get { return weaponPoz; }
        set { weaponPoz = value; }
    }

    public static void SetMainCamera(Camera main)
    {
        mainCamera =main;
    }

    public static Camera GetMainCamera()
    {
        return mainCamera;
    }

    public static bool IsTransparentCube(int id)
    {
        bool isTransparent = false;
        switch (id)
        {
            case 0: //prazan
                isTransparent = true;
                break;
            case 51: //voda
                isTransparent = true;
                break;
        }
        return isTransparent;

    }

    public static bool IsWaterAndLava(int idCube)
    {
        return false;
    }

    /// <summary>
    /// A face needs an empty neighbour (0) or a transparent neighbour with a different id. Two
    /// adjacent 51 cubes therefore share no face, while a solid cube next to 51 gets one.
    /// </summary>
    public static bool CanCreateSide(int idMe, int idNeighbour)
    {
        bool canCreate = false;
        if (idNeighbour == 0) canCreate = true;
        else if ((idMe != idNeighbour) && IsTransparentCube(idNeighbour)) canCreate = true;
        return canCreate;
    }

    public static void SetDateTime()
    {
      
        PlayerPrefs.SetString("lastPlayedDateTime", DateTime.Now.ToString());

    }


    public static void SetTerenData(Dictionary<string,Country> data)
    {
        terenData = data;
    }


    /// <summary>
    /// Tests only for null, so an empty dictionary still counts as existing.
    /// </summary>
    public static bool IsTerenExist()
    {
        if (terenData != null) return true;
        return false;
    }


    public static int GetCountryCubeId(int xOfCube, int yOfCube, int zOfCube)
    {
        int cubeId= 0;
        string countryId = GetCountryIDFromPos(xOfCube, yOfCube, zOfCube);

        if (terenData.ContainsKey(countryId))
        {
            cubeId = terenData[countryId].GetCubeID(xOfCube, yOfCube, zOfCube);
        }
        
        return cubeId;
    }

    /// <summary>
    /// Adds the region's Country on first use and writes id only into a slot that reads 0. Returns
    /// that Country when the cube is written. For an occupied slot it returns the newly made
    /// Country if there is one, otherwise null.
    /// </summary>
    public static Country CreateCube(int xOfCube, int yOfCube, int zOfCube,int id)
    {
        Country rCountry = null;
        string countryId = GetCountryIDFromPos(xOfCube, yOfCube, zOfCube);
        if (!terenData.ContainsKey(countryId))
        {
            rCountry = new Country();
            terenData.Add(countryId, rCountry);
        }

        if (terenData[countryId].GetCubeID(xOfCube, yOfCube, zOfCube) == 0)
        {
            terenData[countryId].SetCube(xOfCube, yOfCube, zOfCube, id);
            rCountry = terenData[countryId];
        }
        return rCountry;
    }

    /// <summary>
    /// Writes 0 without checking the slot. Returns null and changes nothing when the region has no
    /// Country.
    /// </summary>
    public static Country DeleteCube(int xOfCube, int yOfCube, int zOfCube)
    {
        Country rCountry = null;
        string countryId = GetCountryIDFromPos(xOfCube, yOfCube, zOfCube);
        if (terenData.ContainsKey(countryId))
        {
            terenData[countryId].SetCube(xOfCube, yOfCube, zOfCube, 0);
            rCountry = terenData[countryId];
        }
      
        return rCountry;
    }

    public static void ClearTerenData()
    {
        terenData.Clear();
    }

    public static void SetBlankBox(GameObject tblankBox)
    {
        blankBox = tblankBox;
    }

    public static GameObject GetBlankBox()
    {
        return blankBox;
    }
}
