// Stand-ins, for issue 18's god tree stage panel, of first-commit classes that issue 17 brings into
// the build (StageUpCost.cs, StageAttributeItem.cs): only the members the panel calls. Issue 17
// deletes each class here when it takes the real file in.
using UnityEngine;

/// <summary>StageUpCost.cs (issue 17): a cost slot keeps its goods and, chosen, names it to the stage panel.</summary>
public class StageUpCost : MonoBehaviour
{
    private int m_nGoodsID;

    public void SelectCostItem()
    {
        UIGodTree.m_uiGodTreeStage.CostItemID = m_nGoodsID;
    }

    public void UnSelect()
    {
    }

    public void SetData(int nGoodsID = 0, int nCost = 0)
    {
        m_nGoodsID = nGoodsID;
    }
}

/// <summary>StageAttributeItem.cs (issue 17).</summary>
public class StageAttributeItem : MonoBehaviour
{
    public void SetData(GodTreeStageProperty propertyInfo, GodTreeStageProperty nextPropertyInfo)
    {
    }
}
