/*
 * Maps the FaceBook XML into invite settings. FaceBookInviteInfo holds invite-wide values and the
 * FBInviteInfo tiers, which are looked up by id, and each tier picks a reward for the main
 * player's occupation through MyReward.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[XmlRoot("FaceBook")]
public class XMLFaceBookInConfig : ScriptableObject
{
    [XmlElement("InviteList")]
    public FaceBookInviteInfo FbInFrInfoList = new FaceBookInviteInfo();

    [XmlElement("Recall")]
    public FaceBookRecallInfo FbInReInfoList = new FaceBookRecallInfo();
}

[System.Serializable]
[XmlRoot("InviteList")]
public class FaceBookInviteInfo 
{
    [XmlAttribute("InviteSaveDay")]
    public int InviteSaveDay;

    [XmlAttribute("CountScriptVar")] 
    public string CountScriptVar;

    [XmlAttribute("OneKeyInviteNum")] 
    public int OneKeyInviteNum;

    [XmlElement("Invite")]
    public List<FBInviteInfo> InviteList = new List<FBInviteInfo>();

    /// <summary>
    /// Returns the first tier whose id matches, or null.
    /// </summary>
    public FBInviteInfo GetInviteInfoByID(int id)
    {
        
            for (int i = 0; i < InviteList.Count;i++ )
            {
                if ( InviteList[i].id == id)
                    return InviteList[i];
            }

        return null;
    }
}

[System.Serializable]
[XmlRoot("Invite")]
public class FBInviteInfo
{
	[XmlAttribute("id")]
	public int id;
	[XmlAttribute("Count")] 
	public int Count;
	[XmlAttribute("RewardScriptVar")] 
	public string RewardScriptVar;

	[XmlElement("Reward")]
    public List<FBInviteInfoReward> Reward = new List<FBInviteInfoReward>();

    /// <summary>
    /// A single reward row is returned for every occupation. With several rows the main player must
    /// exist, and the first row whose Occ equals its byOccupation wins. A null list, a missing
    /// player or no match yields null, and an empty list also ends as null.
    /// </summary>
    public FBInviteInfoReward MyReward
    {
        get
        {
            if (null == Reward) return null;

            if (Reward.Count == 1) return Reward[0];

            if (null == PlayerManager.Instance.MainPlayer) return null;

            for (int i = 0; i < Reward.Count;i++ )
            {
                if (Reward[i].Occ == PlayerManager.Instance.MainPlayer.byOccupation)
                    return Reward[i];
            }
            return null;
        }
    }
}

[System.Serializable]
[XmlRoot("Reward")]
public class FBInviteInfoReward
{
	[XmlAttribute("Index")]
	public int Index;
	[XmlAttribute("Count")] 
	public int Count;
	[XmlAttribute("Occ")] 
	public int Occ;
}

/// <summary>
/// Has no members, so the content of the Recall element is not read into it.
/// </summary>
[System.Serializable]
[XmlRoot("InviteList")]
public class FaceBookRecallInfo
{
}
