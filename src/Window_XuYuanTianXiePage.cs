/*
 * Collects a desire and an EdgeMaster name, checks that neither is empty, then asks for
 * confirmation in XuYuanDialog before posting qft/Pray with the user id, the god id and
 * BlessTowerHelper.IsFirstPray. The post has no callback, and its reply is handled through the
 * screen view's qft/Pray binding.
 */
using BDFramework.Mgr;
using BDFramework.UI;
using System.Text;
using BDFramework.Net;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.XuYuanTianXiePage, "Windows/XuYuanTianXiePage")]
public class Window_XuYuanTianXiePage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("TitleBar/next")]
    public UIMessageButton btn_next;
    [TransformPath("Content/Num")]
    public Text txt_Num;
    [TransformPath("Content")]
    public InputField txt_Content;
    [TransformPath("Name")]
    public InputField txt_Name;
    [TransformPath("XuYuanDialog")]
    public Transform transform_XuYuanDialog;
    [TransformPath("XuYuanDialog/Sure")]
    public UIMessageButton btn_Sure;
    [TransformPath("XuYuanDialog/Cancel")]
    public UIMessageButton btn_Cancel;


    public Window_XuYuanTianXiePage(string path)
        : base(path)
    {

    }
    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));

        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        // Counts the UTF-16 characters of the current text, so 7 typed characters shows 7/120; the
        // counter does not limit input itself.
        txt_Content.onValueChanged.AddListener((txt) =>
        {
            txt_Num.text = string.Format("{0}/120", txt.Length);
        });
        btn_next.AddClickEvent(() =>
        {
            // Content is checked first, so with both fields empty only the desire toast appears
            // and the dialog stays hidden.
            if (string.IsNullOrEmpty(txt_Content.text))
            {
                CommonUtil.Toast("请输入愿望");
                return;
            }
            if (string.IsNullOrEmpty(txt_Name.text))
            {
                CommonUtil.Toast("请输入缘主");
                return;
            }
            transform_XuYuanDialog.gameObject.SetActive(true);
        });
        // Desire and EdgeMaster are escaped with Uri.EscapeDataString so an & or = in them cannot
        // split the form fields, while UId and PleaseGodId are inserted unescaped.
        btn_Sure.AddClickEvent(() =>
        {
            // IsFirst is sent as True or False.
            MonoSingleton<HttpHelper>.instance.RequestPost("qft/Pray", string.Format("UId={0}&PleaseGodId={1}&Desire={2}&EdgeMaster={3}&IsFirst={4}", UserData.instance.UserId, BlessTowerHelper.PleaseGodId, System.Uri.EscapeDataString(txt_Content.text), System.Uri.EscapeDataString(txt_Name.text), BlessTowerHelper.IsFirstPray), null);
        });
        btn_Cancel.AddClickEvent(() =>
        {
            // Cancel only hides the dialog, and the typed text is kept.
            transform_XuYuanDialog.gameObject.SetActive(false);
        });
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
