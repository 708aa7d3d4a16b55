using System.Data;

namespace EvreVex.FdaDictLib
{
    /// <summary>
    /// 药品目录窗口导入所选规格（phamInfoForm.SelectPhamSpecInfo）
    /// </summary>
    public delegate void SelectPhamSpecInfo(int specId, string phamName, string phamCode, string tradeName,
        string tradeCode, string spec, string units, string barCode, string passNo, string shapeName,
        int factoryId, string factoryName, DataTable funcTable);

    /// <summary>
    /// 职能分类树选中节点（FunClassTreeViewUC.SelectedFuncClassId）
    /// </summary>
    public delegate void ReturnSeletedfuncId(int funcClassId, string funcClassName);
}
