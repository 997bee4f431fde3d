using UnityEngine;

public enum EGENDER
{
    GENDER_NONE = 0,
    GENDER_MALE = 1,
    GENDER_FEMALE = 2,
}

/// <summary>The four base properties a player spends points on.</summary>
public enum FightShapePropType
{
    FSPT_STRENGTH = 0,
    FSPT_AGILE = 1,
    FSPT_PHYSICAL = 2,
    FSPT_INTELLIGENCE = 3,
}

/// <summary>
/// A living scene object (player, summon): level, HP, alive state, and moving over the map with its
/// MoveController.
/// </summary>
public class Role : ShapObject
{
    public int byLevel;
    public ulong wHp;
    public ulong maxHp;
    public float fScale = 1.0f;
    public bool bAutoMove = false;

    protected MoveController moveController;
    protected ObjectAnimator animator = new ObjectAnimator();

    bool isAlive = true;

    public bool IsAlive
    {
        get { return isAlive; }
    }

    public void SetIsAlive(bool alive)
    {
        isAlive = alive;
    }

    protected virtual void Awake()
    {
        moveController = new MoveController(this);
    }

    /// <summary>Puts the role on a map at x, z (the height from the scene).</summary>
    public void EnterRegion(int mapID, int regionID, float x, float z, int dir)
    {
        m_lMapID = mapID;
        m_lRegionID = regionID;
        m_lDir = dir;
        if (moveController != null)
            moveController.StopMove();
        bAutoMove = false;
        SetCurPos(x, z);
        SetLocalRotation(Helper.GetDir(dir));
    }

    /// <summary>Where the object stands before its data is read (SerializerData places it there).</summary>
    public void SetPlace(float x, float z, int dir)
    {
        m_fPosX = x;
        m_fPosZ = z;
        m_lDir = dir;
    }

    public int MapID
    {
        get { return m_lMapID; }
    }

    public int RegionID
    {
        get { return m_lRegionID; }
    }

    public void Death()
    {
        SetIsAlive(false);
        animator.Play("Death");
    }

    /// <summary>Makes the object pickable: a collider, on layer (or its own layer for -1).</summary>
    public void SetCharacterController(int layer)
    {
        if (layer >= 0)
            gameObject.layer = layer;
        gameObject.GetComponent<BoxCollider>();
    }

    /// <summary>Buff effects on the model: the placeholder model has none to show.</summary>
    public void ShowBuffEffect()
    {
    }

    public override void RefreshHeadUI()
    {
        base.RefreshHeadUI();
        if (HUDInfo == null)
            return;
        HUDInfo.transform.Find("Level").GetComponent<UILabel>().text = byLevel.ToString();
        HUDInfo.transform.Find("HP").GetComponent<UISlider>().value = maxHp == 0 ? 0f : (float)wHp / maxHp;
    }
}

/// <summary>The animation state of a role's model (the placeholder model plays nothing).</summary>
public class ObjectAnimator
{
    public string Current = string.Empty;

    public void Play(string state)
    {
        Current = state;
    }

    public void Clear()
    {
        Current = string.Empty;
    }
}

/// <summary>
/// Walks a role to a point along a NavMesh path (the engine stand-in's straight line) at the role's
/// speed (Speed is in thousandths of a unit a second), keeping it on the scene's ground height.
/// </summary>
public class MoveController
{
    readonly ShapObject owner;
    readonly NavMeshPath path = new NavMeshPath();
    Vector3 target;
    int corner;
    bool moving;

    public MoveController(ShapObject owner)
    {
        this.owner = owner;
    }

    public bool IsMoving
    {
        get { return moving; }
    }

    /// <summary>
    /// Steps toward pos for this frame; false when there is nothing to do (no path, or already there),
    /// which ends the caller's auto-move.
    /// </summary>
    public bool MoveTo(Vector3 pos)
    {
        if (!moving || Flat(target) != Flat(pos))
        {
            if (Flat(owner.transform.position) == Flat(pos))
            {
                moving = false;
                return false;
            }
            if (!NavMesh.CalculatePath(owner.transform.position, pos, -1, path) || path.corners.Length < 2)
                return false;
            target = pos;
            corner = 1;
            moving = true;
        }
        Step(owner.Speed / 1000f * Time.deltaTime);
        return true;
    }

    void Step(float distance)
    {
        Vector3 at = Flat(owner.transform.position);
        while (moving && distance > 0f)
        {
            Vector3 next = Flat(path.corners[corner]);
            float left = Vector3.Distance(at, next);
            if (left <= distance)
            {
                at = next;
                distance -= left;
                if (++corner >= path.corners.Length)
                {
                    moving = false;
                    Debug.Log("scene: " + owner.name + " reached (" + at.x + ", " + at.z + ")");
                }
            }
            else
            {
                at = at + (next - at) / left * distance;
                distance = 0f;
            }
        }
        Vector3 dir = at - Flat(owner.transform.position);
        if (dir.sqrMagnitude > 0f)
            owner.transform.rotation = Quaternion.LookRotation(dir);
        owner.transform.position = SceneManager.CurSceneInfo.GetRealVec(at.x, at.z);
    }

    public void StopMove()
    {
        moving = false;
    }

    static Vector3 Flat(Vector3 v)
    {
        return new Vector3(v.x, 0f, v.z);
    }
}
