/*
 * Lists shop goods by type and lets the user exchange one. Init gives each of the eight type
 * buttons its own int for ChooseClick and opens on type 1. ChooseClick clears the content area,
 * highlights the chosen button and calls GetShopping, which builds a grid from
 * BlessTowerHelper.blessTowerMyGods. Tapping a good opens a popup whose confirm button calls
 * BlessTowerHelper.ExchangeShop. ReceiveExchangeShop later finds that good's row by name and
 * refreshes its stock text, reaching the page through _thisPage.
 */
using BDFramework;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[UI((int)WinEnum.QiFuShopPage, "Windows/QiFuShopPage")]
public class Window_QiFuShopPage : AWindow
{
    #region 变量
    #region UI组件
    [TransformPath("StatusBar")]
    public RawImage StatusBar;
    [TransformPath("TitleBar")]
    public RawImage TitleBar;
    [TransformPath("TitleBar/back")]
    public UIMessageButton btn_back;
    [TransformPath("FunctionChoose/Hua")]
    public UIMessageButton btn_Hua;
    [TransformPath("FunctionChoose/Guo")]
    public UIMessageButton btn_Guo;
    [TransformPath("FunctionChoose/Xiang")]
    public UIMessageButton btn_Xiang;
    [TransformPath("FunctionChoose/You")]
    public UIMessageButton btn_You;
    [TransformPath("FunctionChoose/Bei")]
    public UIMessageButton btn_Bei;
    [TransformPath("FunctionChoose/Zhu")]
    public UIMessageButton btn_Zhu;
    [TransformPath("FunctionChoose/Zhuo")]
    public UIMessageButton btn_Zhuo;
    [TransformPath("FunctionChoose/Feng")]
    public UIMessageButton btn_Feng;
    [TransformPath("FunctionChoose/")]
    public RawImage FunctionChoose;
    [TransformPath("FunctionContent")]
    public RawImage FunctionContent;
    public static Window_QiFuShopPage _thisPage;
    #endregion
    #endregion

    #region 构造函数

    public Window_QiFuShopPage(string path) : base(path)
    {
    }

    #endregion 构造函数

    #region 方法

    public override void Init()
    {
        base.Init();
        _thisPage = this;
        StatusBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        TitleBar.color = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        btn_back.AddClickEvent(() =>
        {
            CommonUtil.BackPage();
        });
        // Each button's int picks both the highlighted button and the goods type. The values are
        // not contiguous; for example, 4 and 9 are unused.
        btn_Hua.AddClickEvent(ChooseClick, 1);
        btn_Guo.AddClickEvent(ChooseClick, 2);
        btn_Xiang.AddClickEvent(ChooseClick, 3);
        btn_You.AddClickEvent(ChooseClick, 5);
        btn_Bei.AddClickEvent(ChooseClick, 6);
        btn_Zhu.AddClickEvent(ChooseClick, 8);
        btn_Zhuo.AddClickEvent(ChooseClick, 10);
        btn_Feng.AddClickEvent(ChooseClick, 7);
        ChooseClick(1);
    }

    private void ChooseClick(object _Message)
    {
        // GameObject.Destroy is deferred to the end of the frame, so childCount does not change
        // during this loop and every old child is reached.
        for (int i = 0; i < FunctionContent.transform.childCount; i++)
            GameObject.Destroy(FunctionContent.transform.GetChild(i).gameObject);
        //还原
        for (int i = 0; i < FunctionChoose.transform.childCount; i++)
        {
            // Every button is first reset to the unselected color. An int with no matching case
            // leaves all buttons unselected, but its goods still load.
            FunctionChoose.transform.GetChild(i).GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFE4DC");
        }
        switch ((int)_Message)
        {
            case 1:
                btn_Hua.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
            case 2:
                btn_Guo.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
            case 3:
                btn_Xiang.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
            case 5:
                btn_You.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
            case 6:
                btn_Bei.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
            case 8:
                btn_Zhu.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
            case 10:
                btn_Zhuo.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
            case 7:
                btn_Feng.GetComponent<RoundedRawImage>().color = CommonUtil.HexToColor("FFFFFF");
                break;
        }
        GetShopping((int)_Message);
    }

    private void GetShopping(int ShopType)
    {
        // The int is cast to TributeTypeEnum, and that name selects the list prefab and, below,
        // the Pic{type} sprite set.
        string type = ((TributeTypeEnum)ShopType).ToString();
        Transform PrefabGongPin = GameObject.Instantiate(BResources.Load<GameObject>("PrefabGongPin", type).transform);
        //Content规则
        int i = 0;
        // Only goods of this type with a positive price are listed, sorted by price in ascending
        // order.
        foreach (var item in BlessTowerHelper.blessTowerMyGods.FindAll(n => n.GoodType == ShopType&&n.Price>0).OrderBy(n=>n.Price))
        {
            // Each row is cloned from the template at child 0/1 and attached to child 0/0. Child 1
            // is shown on rows 0, 3, 6 and so on, the first of every three.
            Transform Content_Item = GameObject.Instantiate(PrefabGongPin.GetChild(0).GetChild(1));
            //列数规则
            if (i % 3 == 0)
                Content_Item.GetChild(1).gameObject.SetActive(true);
            //图片规则
            if (item.GoodType == 3)//特殊处理香
            {
                // For type 3, every image under child 2 gets the same PicXiang sprite. Other types
                // set the single image on child 2 from Pic{type}, keyed by the Code.
                Transform transform_child = Content_Item.GetChild(2);
                for (int j = 0; j < transform_child.childCount; j++)
                {
                    transform_child.GetChild(j).GetComponent<Image>().sprite = BResources.LoadSprite("PicXiang", item.Code.ToString());
                    transform_child.GetChild(j).gameObject.SetActive(true);
                }
            }
            else
            {
                Content_Item.GetChild(2).GetComponent<Image>().sprite = BResources.LoadSprite($"Pic{type}", item.Code.ToString());
            }
            //名称规则
            Content_Item.GetChild(3).GetComponent<Text>().text = item.Price == 0 ? $"{item.Name} 免费" : $"{item.Name}({item.Stock})";
            //价格规则
            Content_Item.GetChild(4).GetComponent<Text>().text = item.Price == 0 ? $"0元宝" : $"{item.Price}/{item.Number}个";
            //点击事件
            Content_Item.gameObject.SetActive(true);
            // The row is named by its Code so that ReceiveExchangeShop can find it with
            // Transform.Find.
            Content_Item.name = item.Code.ToString();
            // The foreach variable is captured fresh on each iteration, so each row's handler uses
            // its own item.
            Content_Item.GetComponent<UIMessageButton>().AddClickEvent(() =>
            {
                // Every tap builds a new ShangGong popup. Tapping the popup's root closes it, and
                // its confirm button sends the exchange and then closes it.
                Transform child = GameObject.Instantiate(BResources.Load<GameObject>("PrefabGongPin", "ShangGong").transform);
                child.GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    GameObject.Destroy(child.gameObject);
                });
                child.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = item.Name;
                child.GetChild(0).GetChild(1).GetComponent<Text>().text = BlessTowerHelper.TributeMoral(item.Code);
                child.GetChild(0).GetChild(2).GetComponent<UIMessageButton>().AddClickEvent(() =>
                {
                    BlessTowerHelper.ExchangeShop(item.Code);
                    GameObject.Destroy(child.gameObject);
                });
                child.GetChild(0).GetChild(2).GetChild(0).GetComponent<Text>().text = $"兑换{item.Price}元宝";
                // The popup is attached to the window root, outside the area that ChooseClick
                // clears. Its layout is then rebuilt at once so that the panel fits its new texts.
                child.SetParent(Transform, false);
                LayoutRebuilder.ForceRebuildLayoutImmediate(child.GetChild(0).GetComponent<RectTransform>());
            });
            Content_Item.SetParent(PrefabGongPin.GetChild(0).GetChild(0).transform, false);
            i++;
        }
        // ReceiveExchangeShop expects this prefab to be child 0 of FunctionContent.
        PrefabGongPin.SetParent(FunctionContent.transform, false);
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

    #endregion

    #region 功能区

    internal void ReceiveExchangeShop(BlessTowerMyGods blessTowerMy)
    {
        // Goes from the list prefab down to the row container and finds the row named by the Code.
        // If the type on screen lacks that good, the method does nothing.
        Transform transform = FunctionContent.transform.GetChild(0).GetChild(0).GetChild(0).Find(blessTowerMy.Code.ToString());
        if (transform == null)
            return;
        // Uses the same name-and-stock format that GetShopping writes for priced goods.
        transform.GetChild(3).GetComponent<Text>().text = $"{blessTowerMy.Name}({blessTowerMy.Stock})";
    }
    #endregion
}
