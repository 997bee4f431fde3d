/*
 * Holds a scene's walk grid and its NPC, monster and portal tables, and converts between world
 * positions and grid cells. Init(SceneInfo_Clinet) must run first: it sizes the grid, copies
 * per-cell heights from a flat array, and sets the cell size and top-left origin. Cell index i
 * grows along +x and j along -z from that origin. GetI and GetJ map a position to a cell, while
 * GetPos and GetY map a cell back, yielding zero values for cells outside the grid.
 */
using UnityEngine;

using System.Collections.Generic;

public struct WalkInfo
{
    public float posY;
    public bool walkable;

};

public class SceneInfo
{
    public List<AreaSetting> areainfo;

    public Dictionary<int, NPCInfo> NPC_Info;
    public Dictionary<int, MonsterInfo> Monster_Info;
    public Dictionary<int, ScenePortalInfo> Portal_Info;
    //墙壁哪些地方走不了
    WalkInfo[,] walkInfo;

    public int SceneWidth = 100;//x
    public int SceneHeight = 100;//y
    float guidSize = 1;

    Vector3 topLeft = Vector3.zero;

    public bool bInit = false;

    public bool CanWalk(int i, int j)
    {
        // The bounds check keeps out-of-range indexes from throwing; any cell outside the grid
        // counts as unwalkable.
        if (i < SceneWidth && j < SceneHeight && i >= 0 && j >= 0)
            return walkInfo[i, j].walkable == true;
        else
            return false;
    }

    float GetPosX(int i)
    {
        return (float)(i * guidSize + topLeft.x);
    }

    float GetPosZ(int j)
    {
        // j counts rows away from the top-left corner toward smaller z, hence the negation; with
        // topLeft.z 50 and grid size 2, j = 3 gives z = 44.
        return (float)(-j * guidSize + topLeft.z);
    }

    public Vector3 GetPos(int i, int j)
    {
        if (i < SceneWidth && j < SceneHeight && i >= 0 && j >= 0)
            return new Vector3(GetPosX(i), walkInfo[i, j].posY, GetPosZ(j));
        else
        {
            if (LOG.LogError)
                Debug.LogError("i,j is error: " + i + "," + j);
            return Vector3.zero;
        }
    }

    public float GetY(Vector3 pos)
    {
        return GetY(GetI(pos), GetJ(pos));
    }

    public Vector3 GetRealVec(float x, float z)
    {
        Vector3 pos = new Vector3(x, 0, z);
        // The height comes from the cell containing (x, z); outside the grid, or before Init, it
        // is 0.
        float height = GetY(GetI(pos), GetJ(pos));
        return new Vector3(x, height, z);
    }

    public float GetY(int i, int j)
    {
        if (i < SceneWidth && j < SceneHeight && i >= 0 && j >= 0)
        {
            // walkInfo stays null until Init(SceneInfo_Clinet) runs, so heights read as 0 before
            // then.
            if (walkInfo != null)
                return walkInfo[i, j].posY;
            else
                return 0;
        }
        else
            return 0;
    }

    public void GetIndex(Vector3 pos,out int i,out int j)
    {
        i = 0;
        j = 0;
        i = GetI(pos);
        j = GetJ(pos);
    }

    /// <summary>
    /// 3d坐标转寻路节点下标
    /// </summary>
    /// <param name="pos">坐标</param>
    public int GetI(Vector3 pos)
    {
        // With topLeft.x -10 and grid size 2, pos.x -5 gives 2.5 before Helper.DoubleToInt turns
        // it into a column index.
        return Helper.DoubleToInt((double)((pos.x - topLeft.x) / guidSize));
    }

    public int GetJ(Vector3 pos)
    {
        return Helper.DoubleToInt((double)((topLeft.z - pos.z) / guidSize));
    }

    public bool Init(string name)
    {
        return true;
    }

    public Vector3 GetNPCByID(int id)
    {
        if (NPC_Info.ContainsKey(id))
        {
            return ((Vector3)(NPC_Info[id].pos));
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("This Map No NPC " + id);
            }
        }
        
        return Vector3.zero;
    }

    public ScenePortalInfo GetPortalByID(int id)
    {
        if (Portal_Info.ContainsKey(id))
        {
            return (Portal_Info[id]);
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("This Map No portal " + id);
            }
        }

        // An unknown id returns a default-constructed ScenePortalInfo rather than null.
        return new ScenePortalInfo();
    }

    public bool Init( SceneInfo_Clinet cinfo )
    {
        bInit = true;
        SceneHeight = cinfo.walkSetting.SceneHeight;
        SceneWidth = cinfo.walkSetting.SceneWidth;
        walkInfo = new WalkInfo[SceneWidth, SceneHeight];
        for (int j = 0; j < SceneHeight; ++j)
            for (int i = 0; i < SceneWidth; ++i)
            {
                // HeightInfo is row-major with row length SceneWidth, so in a 100-wide grid cell
                // (3, 2) reads element 203.
                walkInfo[i, j].posY = cinfo.walkSetting.HeightInfo[j * SceneWidth + i];
            }

        guidSize = cinfo.walkSetting.GridSize;
        topLeft = new Vector3(cinfo.walkSetting.TopLeft_X, cinfo.walkSetting.TopLeft_Y, cinfo.walkSetting.TopLeft_Z);

        areainfo = cinfo.areaSetting;
        return true;
    }
}
