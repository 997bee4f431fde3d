/*
 * Displays a pooled 3D model under this transform for UI use. ShowModel stores the placement
 * settings. When the model ID changes, it returns the old instance to its pool and requests the
 * new model asynchronously, and OnModelLoadEnd places the result through SetModel. Calling
 * ShowModel with the same ID reapplies the placement to the instance already loaded.
 */
using UnityEngine;

public class Item_UIModelShow : MonoBehaviour {
    GameObject objModel;
    int CurModelID;
    float posY;
    float posZ;
    float myRotate;
    bool bTryGetIdle = false;
    int RenderQO;
    float fScale = 1;
    string curModleName = string.Empty;

    public void ShowModel(int mID,float pY,float fS,float pZ = 100,int renderQ = 8,float rotate = 135,bool NeedTryGet = true)
    {
        fScale = fS;
        posY = pY;
        RenderQO = renderQ;
        posZ = pZ;
        myRotate = rotate;
		bTryGetIdle = NeedTryGet;
        // With the same ID and the load still pending, nothing happens here. SetModel reads the
        // fields when the callback arrives, so the newest settings are used.
        if (CurModelID != mID)
        {
            ClearModel();
            CurModelID = mID;
            curModleName = UnitySingleton<DataManager>.Instance.GetModelName(CurModelID);
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(curModleName, AssetType.Model, OnModelLoadEnd);
        }
        else if (objModel != null)
        {
            SetModel();
        }
    }

    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError) Debug.LogError("创建模型错误："+curModleName);
            return;
        }
        // Unity's overloaded == treats a destroyed component as null, so a callback arriving after
        // this object was destroyed stops here.
        if (this == null)
        {
            return;
        }
        // Drops a loaded model whose name no longer matches, because a later ShowModel call
        // switched to another model during the load.
        if (curModleName != modelPool.name)
        {
            if (LOG.LogError) Debug.LogError("当前显示的模型过时了");
            return;
        }
        objModel = modelPool.GetObject();
        SetModel();
    }

    public void ClearModel()
    {
        if (objModel != null)
        {
            // An instance without a model name cannot be returned to a pool, so it is destroyed.
            if (string.IsNullOrEmpty(curModleName))
            {
                DestroyObject(objModel);
            }
            else
            {
            	UnitySingleton<PoolManager>.Instance.BackPool(curModleName, objModel);
            }
            objModel = null;
            // Resetting the ID means the next ShowModel loads again, whatever ID it gets.
            CurModelID = 0;
        }
    }

    private void SetModel()
    {
        objModel.gameObject.SetActive(true);
        objModel.transform.parent = this.transform;
		objModel.transform.localPosition = new Vector3(0, posY, 0);
		objModel.transform.localScale = Vector3.one * fScale;
        this.transform.localPosition = new Vector3(0, 0, posZ);
		this.transform.localRotation = Quaternion.Euler(0, myRotate, 0);
        objModel.transform.localRotation = Quaternion.identity;
		// Passes the render-queue offset to the component; CHangeWIthNew then applies it.
		SZUIRenderQueueToWidget rqw = objModel.AddComponent<SZUIRenderQueueToWidget>();
		rqw.renderoffset = RenderQO;
		rqw.CHangeWIthNew();
        if (bTryGetIdle)
        {
            Helper.TryGetComponent<UIAnimator>(objModel);
        }
    }
}
