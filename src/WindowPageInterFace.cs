using BDFramework.Mgr;

/// <summary>
/// 页面接口
/// </summary>
public interface WindowPageInterFace
{
    /// <summary>
    /// Implementations receive an untyped payload, so each page casts obj to whatever its caller
    /// passes.
    /// </summary>
    void PrcoessCenter(object obj);

    void Init();
}
