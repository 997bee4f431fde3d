using UnityEngine;

/// <summary>The kinds of scene object.</summary>
public enum ObjectType
{
    NTYPE_NONE = 0,
    NTYPE_PLAYER = 1,
    NTYPE_AI_PLAYER = 2,
    TYPE_SUMMON = 3,
    TYPE_PORTAL = 4,
}

/// <summary>
/// An object in the scene (player, summon, portal): its id and kind, its position on the map, its
/// model (a blank placeholder from the engine stand-in, as there is no art) and its head UI (name,
/// level and HP, shown as labels).
/// </summary>
public class BaseObject : MonoBehaviour
{
    public enum ModelState
    {
        None,
        Creating,
        Created,
    }

    public uint ID;
    public ObjectType Type;
    /// <summary>The template name the server gives (a monster's key in data/monsters.xml).</summary>
    public string OrgName = string.Empty;

    protected float m_fPosX;
    protected float m_fPosZ;
    protected bool bActive = false;
    protected ModelState modelState = ModelState.None;
    protected GameObject model;

    /// <summary>The head UI (name, level, HP bar), made by CreateHeadUI.</summary>
    public GameObject HUDInfo;

    public bool HasHeadUI
    {
        get { return HUDInfo != null; }
    }

    public bool IsActive
    {
        get { return bActive; }
    }

    public void Init(uint id, ObjectType type)
    {
        ID = id;
        Type = type;
    }

    /// <summary>Reads the object's data blob as the server wrote it.</summary>
    public void SetData(BinarySerializer bin)
    {
        SerializerData(bin);
    }

    protected virtual void SerializerData(BinarySerializer bin)
    {
    }

    public bool IsModelState(ModelState state)
    {
        return modelState == state;
    }

    /// <summary>Loads the model (a placeholder named after the template) as the child "Model".</summary>
    public virtual void CreateModel()
    {
        modelState = ModelState.Creating;
        GameObject prefab = Resources.Load<GameObject>("Model/" + (string.IsNullOrEmpty(OrgName) ? name : OrgName));
        model = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
        model.name = "Model";
        model.transform.SetParent(transform, false);
        modelState = ModelState.Created;
        AfterModelCreaete();
    }

    public virtual void AfterModelCreaete()
    {
    }

    /// <summary>Makes the head UI: the child "HeadUI" with the labels Name and Level and the HP bar.</summary>
    public void CreateHeadUI()
    {
        HUDInfo = transform.Find("HeadUI").gameObject;
        RefreshHeadUI();
    }

    public virtual void RefreshHeadUI()
    {
        if (HUDInfo == null)
            return;
        HUDInfo.transform.Find("Name").GetComponent<UILabel>().text = ShowName;
    }

    /// <summary>The name shown over the object: its template's name from the string table, or its template key.</summary>
    public virtual string ShowName
    {
        get
        {
            MonsterBase monster = UnitySingleton<DataManager>.Instance.GetMonster(OrgName);
            return monster != null ? UnitySingleton<DataManager>.Instance.GetString(monster.NameID) : OrgName;
        }
    }

    public void SetActive(bool active)
    {
        bActive = active;
        gameObject.SetActive(active);
    }
}
