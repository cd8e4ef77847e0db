/*
 * Registers the FindDaShi screen, which loads, shows and unloads window WinEnum.FindDaShi through
 * UIManager, together with that window. On Init the window groups
 * MasterHelper.Master_QuestionTypes by QBigId, clones one block per group and one entry per type
 * inside it. Clicking an entry opens the TypeDialog overlay with that type's name and intro. The
 * dialog's button then passes the type's Id and Name to MasterHelper.ToMasterlist, and clicking
 * the overlay itself hides it.
 */
using BDFramework.ResourceMgr;
using BDFramework.ScreenView;
using BDFramework.UI;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[ScreenView("FindDaShi", false)]
public class ScreenView_FindDaShi : IScreenView
{
    public ScreenView_FindDaShi()
    {

    }
    public string Name { get; private set; }
    public bool IsLoad { get; private set; }
    public void BeginExit()
    {
        this.IsLoad = false;
        UIManager.instance.UnLoadWindows((int)WinEnum.FindDaShi);
    }

    /// <summary>
    /// With IsLoadPage false, the prefab is loaded but not shown; IsLoad records which of the two
    /// happened.
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        this.IsLoad = IsLoadPage;
        UIManager.instance.LoadWindows((int)WinEnum.FindDaShi, true);//加载指定界面的预制体
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int)WinEnum.FindDaShi);
        }
        Debug.Log("进入  FindDaShi");
    }

    public void ScreenViewCodeBinding()
    {
    }
}

[UI((int)WinEnum.FindDaShi, "Windows/FindDaShi")]
public class Window_FindDaShi : AWindow
{
    [TransformPath("StatusBar")] public RawImage StatusBar;
    [TransformPath("TitleBar")] public RawImage TitleBar;
    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;
    [TransformPath("ScrollView/Viewport/item")] public Transform transform_item;
    [TransformPath("ScrollView/Viewport/Content")] public Transform transform_Content;

    [TransformPath("TypeDialog")] public UIMessageButton btn_TypeDialog;
    [TransformPath("TypeDialog/bg/title/Text")] public Text txt_title;
    [TransformPath("TypeDialog/bg/desc")] public Text txt_desc;
    [TransformPath("TypeDialog/bg/Find")] public UIMessageButton btn_find;
    public Window_FindDaShi(string path) : base(path)
    {
    }
    public override void Init()
    {
        base.Init();
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(()=> {
            CommonUtil.BackPage();
        });
        btn_TypeDialog.AddClickEvent(()=> {
            btn_TypeDialog.gameObject.SetActive(false);
        });
        // GroupBy keeps groups in order of first appearance. Each header image is the PicZiXun
        // sprite named type plus the QBigId, for example type3.
        foreach (var item in MasterHelper.Master_QuestionTypes.GroupBy(n => n.QBigId))
        {
            Transform child = UnityEngine.Object.Instantiate(transform_item);
            child.GetChild(0).GetComponent<Image>().sprite = BResources.LoadSprite("PicZiXun", string.Format("type{0}",item.Key));
            foreach (var item2 in MasterHelper.Master_QuestionTypes.FindAll(n => n.QBigId == item.Key))
            {
                // The item's third child is the template for one type entry. Clones go under its
                // second child, so the template itself stays in place.
                Transform child2 = UnityEngine.Object.Instantiate(child.GetChild(2));
                child2.GetChild(0).GetComponent<Image>().sprite = BResources.LoadSprite("PicZiXun", item2.Icon);
                // The type with Id 9 is listed as 健康孕育, but the dialog title still uses its Name.
                child2.GetChild(1).GetComponent<Text>().text = item2.Id==9?"健康孕育":item2.Name;
                // Each handler captures its own item2, since a foreach variable is fresh on every
                // pass.
                child2.GetComponent<UIMessageButton>().AddClickEvent(() => {
                    btn_TypeDialog.gameObject.SetActive(true);
                    txt_title.text = item2.Name;
                    txt_desc.text = item2.Intro;
                    // The description's parent is rebuilt at once, so the dialog fits the new text
                    // this frame rather than after the next layout pass.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(txt_desc.transform.parent.GetComponent<RectTransform>());//刷新当前布局
                    // The earlier category's handler is dropped before this one is added.
                    btn_TypeDialog.transform.GetChild(0).GetChild(2).GetComponent<UIMessageButton>().RemoveClickEvents();
                    btn_TypeDialog.transform.GetChild(0).GetChild(2).GetComponent<UIMessageButton>().AddClickEvent(()=> {
                        MasterHelper.ToMasterlist(item2.Id, item2.Name);
                    });
                    LayoutRebuilder.ForceRebuildLayoutImmediate(txt_desc.transform.parent.GetComponent<RectTransform>());//刷新当前布局
                });
                child2.gameObject.SetActive(true);
                child2.SetParent(child.GetChild(1),false);
            }
            child.gameObject.SetActive(true);
            child.SetParent(transform_Content,false);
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
