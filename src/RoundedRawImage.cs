using UnityEngine.UI;

/// <summary>
/// 圆角 RawImage（头像等），用法同 RawImage
/// </summary>
public class RoundedRawImage : RawImage
{
}
