/*
 * Drives window 22 for this screen view. BeginInit always loads it but shows it on the bottom
 * layer only when IsLoadPage is true. BeginExit unloads it and clears IsLoad.
 */
using BDFramework.ScreenView;
using BDFramework.UI;

/// <summary>
/// ScreenView_fatietiwen
/// fatietiwen
/// </summary>
public partial class ScreenView_FaTieTiWen : IScreenView
{
    public string Name { get; private set; }

    public bool IsLoad { get; private set; }

    public void BeginExit()
    {
        this.IsLoad = false;
		//结束界面
	   UIManager.instance.UnLoadWindows(22);
    }

    public void BeginInit(bool IsLoadPage = true)
    {
       this.IsLoad = IsLoadPage;
		UIManager.instance.LoadWindows(22, true);
		if (IsLoadPage)
		{
			UIManager.instance.ShowWindow(22, true, UILayer.Bottom);
		}
    }
}
