/*
 * Represents a summoned creature moved by server messages. SerializerData reads level, hit points
 * and master from the stream and places the object at its stored x/z. Init registers the id as
 * TYPE_SUMMON and enables FixedUpdate. Each FixedUpdate first runs UpdateMove, which drives
 * moveController toward endPoint while auto-move is on, then UpdatePos, which eases toward a
 * position set by SetUpdatePos over a timed window. The bAutoMove and bUpdatePos flags keep the
 * two modes apart, and Death resets state and destroys the GameObject.
 */
using UnityEngine;

// 召唤生物
public class Summon : Role
{
    public uint m_MonsterType;
    public byte canAttactBySelf;//怪物属性攻击自己
    public int MasterType;
    public uint MasterID;
    bool bInit = false;

    private NavMeshPath path;
    private int nextPoint = 0;
    private Vector3 curAutoPoint = Vector3.zero;
    private Vector3 endPoint = Vector3.zero;
    public Summon() 
    {
 
    }

    /// <summary>
    /// Reads must follow the serialized order: level, current HP, max HP, master type, then master
    /// id.
    /// </summary>
    protected override void SerializerData(BinarySerializer bin)
    {
        byLevel = bin.ReadInt();
        wHp = bin.ReadULong();
        maxHp = bin.ReadULong();
        SetIsAlive(true);
        MasterType = bin.ReadInt();
        MasterID = bin.ReadUInt();
        fScale = 1.0f;

        SetCurPos(m_fPosX, m_fPosZ);
    }

    public void Init(uint id)
    {
        base.Init(id, ObjectType.TYPE_SUMMON);
        bInit = true;
        path = new NavMeshPath();
    }


    //服务器自动移动
    public void AutotoMoveByMsg(Vector3 Startpos,Vector3 tragetpos)
    {
        // Snaps to the server start point only when more than 2 units away; smaller gaps are left
        // for movement to absorb.
        if (Vector3.Distance(transform.position, Startpos) > 2)
        {//相差太大纠正位置
            transform.position = Startpos;  
        }

        bAutoMove = true;
        endPoint = tragetpos;

        // Turning interpolation off lets UpdateMove take over, since it only runs while bUpdatePos
        // is false.
        bUpdatePos = false;
    }

    bool SetMoveEndPoint(Vector3 v)
    {
        // Only a path that NavMesh finds resets the corner index and replaces the target; on
        // failure the previous target stays.
        bool bValid = NavMesh.CalculatePath(transform.position, v, 255, path);
        if (bValid)
        {
            bAutoMove = true;
            endPoint = v;
            nextPoint = 0;
        }

        return bValid;
    }

    //显示nPC任务头顶UI
    public void ShowNpcIcon()
    {
        if (HUDInfo == null) return;
        int questType = UnitySingleton<QuestManager>.Instance.GetNPCQuestShow(OrgName);
        MonsterBase npc = UnitySingleton<DataManager>.Instance.GetMonster(OrgName);
        string title = string.Empty;
        if (npc != null)
        {
            title = UnitySingleton<DataManager>.Instance.GetString(npc.baseProperty.CampName);
            if (npc.baseProperty.FunctionTag != 0 && questType == -1)
                questType = npc.baseProperty.FunctionTag;
        }

    }

    

    void NextPoint()
    {
        if (!bAutoMove) return; 

        if (path.corners.Length > nextPoint + 1)
        {
            curAutoPoint = path.corners[nextPoint+1];
            return;
        }
        curAutoPoint = endPoint;
    }

    void UpdateMove()
    {
        if (IsAlive == false) return;
        if (bAutoMove && !bUpdatePos)
        {
            bool result = moveController.MoveTo(endPoint);

            // A failed MoveTo ends auto-move and clears the target, so UpdateMove stops calling
            // it.
            if (result == false)
            {
                bAutoMove = false;
                endPoint = Vector3.zero;
            }
        }
    }

    public void Death()
    {
        _death();
    }

    private void _death()
    {
        base.Death();

        ResValue();

        // A model still being created gets one second before its GameObject is destroyed;
        // otherwise it is destroyed immediately.
        if (IsModelState(BaseObject.ModelState.Creating) == false)
            Destroy(gameObject);
        else
            Destroy(gameObject, 1.0f);

    }

    void FixedUpdate()
    {
        // Skips all movement until Init has run and the object is active; ResValue clears both
        // flags on death.
        if (bActive == false || bInit == false)
            return;


        UpdateMove();
        UpdatePos();

    }

    private void ResValue()
    {
        bActive = false;
        bInit = false;
        bUpdatePos = false;
        if (animator != null)
        {
            animator.Clear();
        }
        bAutoMove = false;
        SetIsAlive(false);
        if (moveController != null)
            moveController.StopMove();
        endPoint = Vector3.zero;
    }

    public void StopMove(Vector3 pos)
    {
        moveController.StopMove();
        bAutoMove = false;
        endPoint = Vector3.zero;

        SetPosition(pos);

    }

	float fspeed = 6;
	float uppostime = 0.5f;
    bool bRotation = false;
    bool bUpdatePos = false;
    Vector3 vdir = Vector3.zero;
    Vector3 tempPos = Vector3.zero;
    private Vector3 refcity = Vector3.zero;
    void UpdatePos()
    {
		if( bUpdatePos == false || IsAlive == false )
			return;
		
		// When the window runs out, interpolation stops and the y is snapped to the grid height at
		// the current x/z.
		if( uppostime < 0.001f ) {
			bUpdatePos = false;
            Vector3 pos = SceneManager.CurSceneInfo.GetRealVec(transform.position.x, transform.position.z);
            transform.position = pos;
			bRotation = false;
			return;
		}

        if (bRotation)
        {
            Vector3 dirx = (tempPos - transform.position).normalized;
            transform.rotation = Quaternion.LookRotation(dirx - new Vector3(0, dirx.y, 0));
        }
		// The remaining time is used as the smoothing time, so it shrinks each step and the pull
		// toward tempPos tightens as the window closes.
		transform.localPosition = Vector3.SmoothDamp(transform.localPosition, tempPos, ref refcity, uppostime);
		
		uppostime -= Time.fixedDeltaTime;
    }

	public void SetUpdatePos( Vector3 pos, byte brotation, uint time )
	{
		uppostime = 0.5f;
		if( time > 0 )
		{
			// time is in milliseconds: 3 units in 500 ms gives fspeed 6 and a 0.5 s window.
			fspeed = Vector3.Distance(pos, transform.localPosition) / ( 1.0f * time / 1000f );
			uppostime = time / 1000f;
		}
		else
		{
            // Without a time, the current y is kept and the window is distance / 6; for example, 3
            // units give 0.5 s.
            Vector3 curpos = transform.localPosition;
            pos.y = curpos.y;
			uppostime = Vector3.Distance(pos, transform.localPosition) / 6;
		}
		bAutoMove = false;
		bUpdatePos = true;
		tempPos = pos;

        vdir = (pos - transform.position).normalized;
        if (brotation == 1)
            bRotation = true;
	}

    public override void AfterModelCreaete()
    {
        SetCharacterController(-1);
        ShowBuffEffect();
        SetLocalRotation(Helper.GetDir(m_lDir));
        SetActive(true);

        base.AfterModelCreaete();
    }

    public override void CreateModel()
    {
        // The head UI and model are created only once; calls made while a head UI already exists
        // do nothing.
        if (!HasHeadUI)
        {
            CreateHeadUI();
            base.CreateModel();
        }
    }
}
