/*
 * Window that builds the share poster. Init loads the background picked by UserData.ShareFlag and
 * gets the user's head icon, either by download or from local resources. It makes a QR code for
 * the user's share link around that icon and merges the code into the background. It then shows
 * the result and writes it as a PNG that the share button hands on.
 */
using BDFramework.Net;
using BDFramework.UI;
using DG.Tweening;
using LitJson;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
[UI(86, "Windows/SharePicPage")]
public class Window_SharePicPage : AWindow
{
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("TitleBar/share")]
    public UIMessageButton btn_share;
    [TransformPath("ditu")]
    public RawImage ditu;
    [TransformPath("code")]
    public RawImage code;
    [TransformPath("poster")]
    public RawImage poster;

    public Window_SharePicPage(string path) : base(path)
    {

    }
    public override void Init()
    {
        base.Init();
        //设定颜色
        Color color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = color;
        TitleBar.color = color;
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });

        string shareUrl = "https://files.appserver.example/files/Unity/AppWeb/share1.html?id=" + UserData.instance.UserId;
        string imagePath = Application.persistentDataPath + "/ShotShare.png";
        ditu.texture = BDFramework.ResourceMgr.BResources.Load<Texture2D>("PicShare", UserData.instance.ShareFlag);
        // A HeadIcon containing http is downloaded, and the poster work runs later in the
        // callback; any other value is treated as a resource name under PicHead and handled at
        // once.
        if (UserData.instance.HeadIcon.Contains("http"))
        {
            MonoSingleton<HttpHelper>.instance.GetPIC(UserData.instance.HeadIcon, (texture) =>
            {
                code.texture = QRcodeDraw.CreateQRImage(shareUrl, 256, 256, texture);
                // The poster uses a second QR image built with the same arguments rather than the
                // one shown in code; the background is converted to Texture2D first, and 225 and
                // 720 are passed through as given.
                Texture2D photo = QRcodeDraw.MixImagAndQRCode(QRcodeDraw.TextureToTexture2D(ditu.texture), QRcodeDraw.CreateQRImage(shareUrl, 256, 256, texture),225,720);
                poster.texture = photo;
                CommonUtil.SaveTexture(photo.EncodeToPNG(),imagePath);
            });
        }
        else
        {
            Texture2D texture = BDFramework.ResourceMgr.BResources.Load<Texture2D>("PicHead", UserData.instance.HeadIcon);
            code.texture = QRcodeDraw.CreateQRImage(shareUrl, 256, 256, texture);
            Texture2D photo = QRcodeDraw.MixImagAndQRCode(QRcodeDraw.TextureToTexture2D(ditu.texture), QRcodeDraw.CreateQRImage(shareUrl, 256, 256, texture),225,720);
            poster.texture = photo;
            CommonUtil.SaveTexture(photo.EncodeToPNG(),imagePath);
        }
        // Registered right away in both branches, so it shares whatever file exists at imagePath
        // when tapped.
        btn_share.AddClickEvent(() =>
        {
            CommonUtil.Share(imagePath);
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
