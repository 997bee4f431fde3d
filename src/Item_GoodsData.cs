using UnityEngine;

public class Item_GoodsData : MonoBehaviour {
	/// <summary>
	/// Values run from 0 in declaration order, so inserting a member shifts the numbers of those
	/// after it.
	/// </summary>
	public enum EGoodsFlagType
	{
		NormalGoods = 0,
		TimeLimitGoods,	//限量
		RareGoods, //珍稀
		OutOfPrintGoods, //绝版
        SuiPian //碎片
	}
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}


}
