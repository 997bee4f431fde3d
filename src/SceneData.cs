using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A scene's data as data/scenes/&lt;map res id&gt;.xml holds it: the walk grid (size, cell size, top
/// left corner and the ground height of each cell, row by row), its areas, NPCs, monsters and portals.
/// </summary>
[XmlRoot("Scene")]
public class SceneInfo_Clinet
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Name")]
    public string Name = string.Empty;

    [XmlElement("Walk")]
    public WalkSetting walkSetting = new WalkSetting();
    [XmlElement("Area")]
    public List<AreaSetting> areaSetting = new List<AreaSetting>();
    [XmlElement("NPC")]
    public List<NPCInfo> npcList = new List<NPCInfo>();
    [XmlElement("Monster")]
    public List<MonsterInfo> monsterList = new List<MonsterInfo>();
    [XmlElement("Portal")]
    public List<ScenePortalInfo> portalList = new List<ScenePortalInfo>();
}

/// <summary>
/// The walk grid. Heights holds SceneWidth × SceneHeight numbers separated by spaces or new lines,
/// row j after row j - 1, cell i of a row at x = TopLeft_X + i × GridSize.
/// </summary>
public class WalkSetting
{
    [XmlAttribute("SceneWidth")]
    public int SceneWidth;
    [XmlAttribute("SceneHeight")]
    public int SceneHeight;
    [XmlAttribute("GridSize")]
    public float GridSize = 1f;
    [XmlAttribute("TopLeft_X")]
    public float TopLeft_X;
    [XmlAttribute("TopLeft_Y")]
    public float TopLeft_Y;
    [XmlAttribute("TopLeft_Z")]
    public float TopLeft_Z;

    [XmlElement("Heights")]
    public string Heights = string.Empty;

    float[] heightInfo;

    /// <summary>The heights, row-major; a grid with fewer numbers than cells is padded with 0.</summary>
    [XmlIgnore]
    public float[] HeightInfo
    {
        get
        {
            if (heightInfo == null)
            {
                string[] parts = (Heights ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                heightInfo = new float[Math.Max(parts.Length, SceneWidth * SceneHeight)];
                for (int i = 0; i < parts.Length; i++)
                    heightInfo[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
            }
            return heightInfo;
        }
    }
}

public class AreaSetting
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("X")]
    public float X;
    [XmlAttribute("Z")]
    public float Z;
    [XmlAttribute("Radius")]
    public float Radius;
}

public class NPCInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("OrgName")]
    public string OrgName = string.Empty;
    [XmlAttribute("X")]
    public float X;
    [XmlAttribute("Z")]
    public float Z;

    /// <summary>The NPC's place, at the scene's ground height.</summary>
    [XmlIgnore]
    public Vector3 pos
    {
        get { return SceneManager.CurSceneInfo.GetRealVec(X, Z); }
    }
}

public class MonsterInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("OrgName")]
    public string OrgName = string.Empty;
    [XmlAttribute("X")]
    public float X;
    [XmlAttribute("Z")]
    public float Z;
}

/// <summary>A portal of the scene: where it stands and the map and point it leads to.</summary>
public class ScenePortalInfo
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("X")]
    public float X;
    [XmlAttribute("Z")]
    public float Z;
    [XmlAttribute("TargetMapID")]
    public int TargetMapID;
    [XmlAttribute("TargetX")]
    public float TargetX;
    [XmlAttribute("TargetZ")]
    public float TargetZ;
}
