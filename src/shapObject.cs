/*
 * Base for objects placed in the scene, holding speed, direction, map and action fields and
 * wrapping Transform access. SetCurPos stores x/z, takes the ground height from the current
 * SceneInfo and adds a per-type lift. It then hands the result to SetPosition, which adds its own
 * default offset.
 */
using UnityEngine;

public class ShapObject : BaseObject {
    protected float m_fSpeed = 6000;      // 移动速度
    protected float m_lDir;
    protected int m_nPos;
    protected int m_lMapID;                // 所在的地图ID 跳转地图时判断
    protected short m_wAction;                // 动画
    protected int m_lRegionID;
    public bool bSkillDo = false;
    public bool curSkillCanMove = false;
  
    public ShapObject()
    {

    }

    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }

    /// <summary>
    /// 设置对象位置
    /// </summary>
    public void SetCurPos(float x, float z, bool withOffset = true)
    {
        m_fPosX = x;
        m_fPosZ = z;
        Vector3 pos = SceneManager.CurSceneInfo.GetRealVec(x, z);

		if(withOffset)
		{
	        // Players and AI players get 0.7 on top of SetPosition's default 0.13, so a ground
	        // height of 5 ends at 5.83.
	        if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
	        {
				pos.y += 0.7f;
	        }
		}

        SetPosition(pos);
		
    }

    /// <summary>
    /// 获得对象三维坐标
    /// </summary>
    /// <returns>三维坐标</returns>
    public Vector3 GetPosition()
    {
        // Unity's overloaded == makes this true for a destroyed component, so calls after
        // destruction return zero instead of touching the transform.
        if (this == null)
            return Vector3.zero;
        return transform.position;
    }

    /// <summary>
    /// 设置对象三维坐标
    /// </summary>
    /// <param name="pos">坐标</param>
    public void SetPosition(Vector3 pos, bool bOffsetY = true)
    {
		if(bOffsetY)
		{
			pos.y += 0.13f;
		}
		
        transform.position = pos;
    }

    /// <summary>
    /// 设置对象本地坐标
    /// </summary>
    /// <param name="pos">坐标</param>
    public void SetLocalPosition(Vector3 pos)
    {
        transform.localPosition = pos;
    }

    public void SetParent(Transform parent)
    { 
        transform.parent = parent;
    }

    public void SetLocalRotation(Vector3 v3)
    {
		if(this == null)
			return;
        // LookRotation treats the vector as a facing direction, unlike SetRotation, which takes
        // Euler angles.
        transform.localRotation = Quaternion.LookRotation(v3);
    }

    public void SetRotation(Vector3 v3)
    {
        transform.localRotation = Quaternion.Euler(v3);
    }
}
