/*
 * Window that lists eight share pictures and a Share button. Init tints the bars and the Share
 * button with the SkinColor preference and clones the Item template into the grid once per
 * picture. Tapping a picture records its number in UserData.ShareFlag and opens SharePicPage,
 * which reads that flag.
 */
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;
[UI(85, "Windows/SharePage")]
public class Window_SharePage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("Share")]
    public UIMessageButton Share;
    [TransformPath("ScrollView/Viewport/Content")]
    public GridLayoutGroup Pic_Content;
    [TransformPath("ScrollView/Viewport/Item")]
    public UIMessageButton Pic_Item;

    public Window_SharePage(string path) : base(path)
    {

    }

    public override void Init()
    {
        base.Init();
        //设定颜色
        Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = color;
        TitleBar.color = color;
        Share.GetComponent<RoundedRawImage>().color = color;
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        Share.AddClickEvent(() =>
        {
            // Passes ShotShare and a path built from the sharePath preference and UserData.Url to
            // the screenshot helper.
            CommonUtil.Screenshot("ShotShare", PlayerPrefs.GetString("sharePath", "") + "/" + UserData.instance.Url);
        });

        string[] pics = new string[] { "1", "2", "3", "4", "5", "6", "7", "8" };
        for (int i = 0; i < pics.Length; i++)
        {
            Transform transform_picitem = (Object.Instantiate(Pic_Item)).transform;
            transform_picitem.gameObject.SetActive(true);
            // False keeps the clone's local layout values, so the grid places it rather than its
            // world position.
            transform_picitem.SetParent(Pic_Content.transform, false);
            transform_picitem.GetComponent<Image>().sprite = BDFramework.ResourceMgr.BResources.LoadSprite("PicShare", (i + 1).ToString());
            // The loop index i is passed as the click message rather than captured, and stored as
            // index + 1: tapping the third picture (i = 2) stores "3", the same name its sprite
            // was loaded with.
            transform_picitem.GetComponent<UIMessageButton>().AddClickEvent((obj) =>
            {
                int index = (int)obj;
                //记录选中的分享图
                UserData.instance.ShareFlag = (index + 1).ToString();
                //跳转下一个页面
                CommonUtil.NextPage("SharePicPage");
            }, i);
        }
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void Close()
    {
        base.Close();
    }
    public override void Update()
    {
        base.Update();
    }
}
