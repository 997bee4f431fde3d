/*
 * Shows the champion of the melee phase and group being viewed, as a 3D model with name, level,
 * VIP badge and thirteen equipment slots. ShowChampionRole builds a key from
 * UIMelee.s_nCurShowPhaseInfo and UIMeleePhaseInfo.s_nCurShowOccGroup. DeserializePlayerData
 * clears the previous model and slots, then either shows the no-champion panel or decompresses the
 * stored player record, applies its sections to a new Player and builds the model. SetRoleData
 * then copies that Player's fields into the labels and slots.
 */
using UnityEngine;
using System;

/// <summary>
/// 界面：乱斗场角色
/// </summary>
public class UIMeleeRole :MonoBehaviour
{
    private bool bInit = false;

    /// <summary>
    /// 主模型
    /// </summary>
    private Player pMainModel;

    /// <summary>
    /// 模型位置
    /// </summary>
    private Transform tranModelPos;

    /// <summary>
    /// 名字
    /// </summary>
    private UILabel labName;

    /// <summary>
    /// vip
    /// </summary>
    private UISprite sprVip;

    /// <summary>
    /// 等级职业
    /// </summary>
    private UILabel labLvOcc;

    /// <summary>
    /// 统称最大等级的图标
    /// </summary>
    private UISprite iconLv;

    /// <summary>
    /// 装备
    /// </summary>
    private Item_Good[] itemEquip = new Item_Good[13];

    private GameObject m_goItems;
    private GameObject m_goNoChampion;
    private UILabel m_labTitle;
    private GameObject m_goBG;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        m_goItems = transform.FindChild("Items").gameObject;

        tranModelPos = transform.FindChild("ModelPos/MPos");

        for (int i = 0; i < 13; i++)
        {
            // Slots Item_Eq1 to Item_Eq13 are set up with positions 1 to 13; SetRoleData and
            // ClearEquip index them by equipment position minus one.
            itemEquip[i] = transform.FindChild("Items/Item_Eq" + (i + 1).ToString()).GetComponent<Item_Good>();
            itemEquip[i].Init(GoodsPosType.CheckInfo, i + 1, true);
        }
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLvOcc = transform.FindChild("LabLvOcc").GetComponent<UILabel>();
        sprVip = transform.FindChild("sprVip").GetComponent<UISprite>();
        iconLv = transform.FindChild("LabIcon").GetComponent<UISprite>();

        m_goNoChampion = transform.FindChild("NoChampion").gameObject;
        m_labTitle = m_goNoChampion.transform.FindChild("title").GetComponent<UILabel>();

        m_goBG = transform.FindChild("bg2").gameObject;
    }

    public void Show() 
    {
        InitComponent();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowChampionRole() 
    {
        // Phase and group are joined as text, e.g. phase 2 with group 3 gives "23" and phase 3
        // with group 0 gives "30".
        string strKey = UIMelee.s_nCurShowPhaseInfo.ToString() + UIMeleePhaseInfo.s_nCurShowOccGroup;
        DeserializePlayerData(strKey);
    }


    /// <summary>
    /// 创建角色模型展示界面
    /// </summary>
    private void CreateChampionModel()
    {       
        // The pooled object gets the name U_ plus the fixed id and goes on the Player layer, then
        // is parented under the model position with unit scale and zero offset.
        GameObject modelObject = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
        uint nRoleID = 7778;
        modelObject.name = "U_" + nRoleID;
        modelObject.layer = LayerMask.NameToLayer("Player");
        pMainModel = modelObject.AddComponent<Player>();
        pMainModel.SetSpecialType(ModelSpecialType.Type_UIRole);
        pMainModel.ID = nRoleID;
        pMainModel.Type = ObjectType.NTYPE_PLAYER;
        pMainModel.NeedHead = false;
        pMainModel.isStatue = false;
        pMainModel.transform.parent = tranModelPos;
        pMainModel.gameObject.SetActive(true);
        pMainModel.transform.localScale = Vector3.one;
        pMainModel.transform.localPosition = Vector3.zero;
        tranModelPos.localRotation = Quaternion.identity;

        SZUIRenderQueueToWidget render = pMainModel.gameObject.AddComponent<SZUIRenderQueueToWidget>();
        render.renderoffset = 1;
        render.CHangeWIthNew();
    }

    public void DeserializePlayerData(string strKey)
    {
        // The previous model and slots are cleared first, so a missing record leaves nothing from
        // the last champion shown.
        ClearModel();
        ClearEquip();
        byte[] barrBuff = null;
        int nLen = 0;
        if (UIMelee.s_dictFirstPlayerData.ContainsKey(strKey))
        {
            barrBuff = UIMelee.s_dictFirstPlayerData[strKey].equipdata;
            nLen = UIMelee.s_dictFirstPlayerData[strKey].nLen;
        }
        // With no record for the key, the no-champion panel shows string 5600145 for phase 2 or
        // 5600146 for phase 3 (other phases keep the old title), and the equipment slots are
        // hidden.
        if (barrBuff == null)
        {
            m_goNoChampion.SetActive(true);
            m_goBG.SetActive(false);
            if (UIMelee.s_nCurShowPhaseInfo == 2)
            {
                m_labTitle.text = UnitySingleton<DataManager>.Instance.GetString(5600145);
            }
            else if (UIMelee.s_nCurShowPhaseInfo == 3)
            {
                m_labTitle.text = UnitySingleton<DataManager>.Instance.GetString(5600146);
            }
            m_goItems.SetActive(false);
            return;
        }

        //===============解压缩==============================
        const int buffsize = 512 * 1024;
        // Decompressed data must fit in 512 KiB; the parsing loop below stops before reading past
        // this buffer.
        byte[] barrData = new byte[buffsize]; //我们认为接收的数据不会超过1024*512

        // The Player must exist before parsing, because each section below is passed to its
        // methods.
        CreateChampionModel();

        LZW.Instance.Init();
        LZW.Instance.SetEncoderData(barrBuff, (UInt32)nLen);

        int nDecodeRet = 0;
        LZW.Instance.lzw_decode(barrData, (UInt32)buffsize, out nDecodeRet);
        //=====================================================

        UInt32 nValue = 0;
        //用户总ID
        UInt32 nUserID = BitConverter.ToUInt32(barrData, (Int32)nValue);
        UInt32 nLen2 = 0;
        // The layout is the user id (4 bytes) at offset 0 and the total length (4 bytes) at offset
        // 4, then sections of id, length and payload. BitConverter reads these in the machine's
        // byte order.
        nValue += sizeof(UInt32);

        //数据总长度
        nLen2 = (UInt32)BitConverter.ToUInt32(barrData, (Int32)nValue);
        nValue += sizeof(UInt32);

        UInt32 nDataID = 0;
        UInt32 nDataLen = 0;
        // nLen2 is the end offset of the sections. E.g. a first section of length 20 has its id at
        // 8, its length at 12 and its payload at 16 to 35, and the next section starts at 36.
        while (nValue < nLen2)
        {
            // Parsing stops if there is no room left for another id and length pair.
            if (nValue > (UInt32)buffsize - 2 * sizeof(UInt32))
            {
                break;
            }
            nDataID = (UInt32)BitConverter.ToUInt32(barrData, (Int32)nValue);
            nValue += sizeof(UInt32);
            nDataLen = BitConverter.ToUInt32(barrData, (Int32)nValue);
            nValue += sizeof(UInt32);
            // Section id 1000 marks the end of the data.
            if (nDataID == 1000u)
            {
                break;
            }
            // A length that runs past the buffer ends parsing instead of copying out of range.
            if (nDataLen > (UInt32)buffsize - nValue)
            {
                break;
            }
            byte[] dataBuff = new byte[(Int32)nDataLen];
            Array.Copy(barrData, (Int32)nValue, dataBuff, 0, (Int32)nDataLen);
            // Each known section goes to the matching Player method, and unknown ids are skipped
            // using their length.
            switch ((ECBINARYDATAWITHCLIENT)nDataID)
            {
                case ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:            //玩家基本属性
                    pMainModel.SetBaseInfo(dataBuff);
                    break;
                case ECBINARYDATAWITHCLIENT.ECB_EQUIPMENT:               //装备位置
                    pMainModel.DeserializeEquipment(dataBuff);
                    break;
                case ECBINARYDATAWITHCLIENT.ECB_BATTLEPROPERTY:          //战斗属性
                    pMainModel.SetFightBaseInfo(dataBuff);
                    break;
                case ECBINARYDATAWITHCLIENT.ECB_EQUIPMENTSNAPSHOT:
                    pMainModel.DeserializeEquipQuick(dataBuff);
                    break;
            }

            nValue += nDataLen;
        }
   
        // The model is built only after all sections are applied, and then the UI is filled from
        // the Player.
        pMainModel.CreateModel();
        SetRoleData();

    }

    private void SetRoleData() 
    {
        InitComponent();

        if (pMainModel == null)
        {
            return;
        }

        m_goNoChampion.SetActive(false);
        m_goBG.SetActive(true);

        labName.gameObject.SetActive(true);
        labLvOcc.gameObject.SetActive(true);
        iconLv.gameObject.SetActive(true);
        sprVip.gameObject.SetActive(true);
        m_goItems.SetActive(true);

        labName.text = pMainModel.DisName;

        // At or below Helper.SupremeLevel the label shows Lv. and the level, and the icon is
        // cleared. Above it the label shows Helper.SupremeLvNum with the 4zhuan_zhizun icon,
        // placed left of the label by half its printed width plus 7.
        if (pMainModel.byLevel <= Helper.SupremeLevel)
        {
            labLvOcc.text = "Lv." + pMainModel.byLevel.ToString() + "  " + Occupation.GetOccName(pMainModel.byOccupation, pMainModel.OccStage);
            iconLv.spriteName = string.Empty;
        }
        else
        {
            labLvOcc.text = Helper.SupremeLvNum(pMainModel.byLevel).ToString() + "  " + Occupation.GetOccName(pMainModel.byOccupation, pMainModel.OccStage);
            iconLv.spriteName = "4zhuan_zhizun";
            iconLv.transform.localPosition = new Vector3(-33.2f - (labLvOcc.printedSize.x / 2 + 7), 224f, 0);
        }

        if (pMainModel.vipLevel > 0)
        {
            sprVip.enabled = true;
            // The VIP level is padded to two digits, e.g. 5 gives V05, and the badge is placed
            // right of the name by half its printed width plus 7.
            sprVip.spriteName = "V" + pMainModel.vipLevel.ToString("D2");
            sprVip.transform.localPosition = new Vector3(-33.2f + (labName.printedSize.x / 2 + 7), 255f, 0);
        }
        else
        {
            sprVip.enabled = false;
        }

        // Every position from EPOS_WEAPON up to EPOS_MAX gets either its equipment or an empty
        // slot.
        for (EQUIP_POS i = EQUIP_POS.EPOS_WEAPON; i < EQUIP_POS.EPOS_MAX; i++)
        {
            if (pMainModel.HaveEquipByPos(i))
            {
                itemEquip[(int)i - 1].SetData(pMainModel.GetEquipment(i), 0L, false);
            }
            else
            {
                itemEquip[(int)i - 1].ShowEmpty(null);
            }
        }
    }

    /// <summary>
    /// 清空装备
    /// </summary>
    public void ClearEquip()
    {
        // Calling InitComponent here lets this method run before Show has been called.
        InitComponent();
        for (EQUIP_POS i = EQUIP_POS.EPOS_WEAPON; i < EQUIP_POS.EPOS_MAX; i++)
        {
            itemEquip[(int)i - 1].ShowEmpty(null);
        }
        labLvOcc.text = string.Empty;
        labName.text = string.Empty;
        sprVip.enabled = false;
        iconLv.spriteName = string.Empty;
    }

    public void ClearModel()
    {
        if (pMainModel != null)
        {
            // The model object is destroyed and the reference cleared, so SetRoleData returns
            // early until a new model is created.
            DestroyObject(pMainModel.gameObject);
            pMainModel = null;
        }
    }

}
