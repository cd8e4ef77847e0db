/*
 * Manages service price entries, split into an unselected list (MasterId zero) and a selected list
 * (MasterId above zero). FirstLoadData parses the fetched list into lC_V_Master_Prices, and
 * LoadData builds one row per entry. Clicking a row stores its Id in XzId and opens either the add
 * dialog or the revise dialog. The price dialog writes a chosen amount into the label of
 * btn_zxprice or btn_hdprice, and btn_Sure later parses both labels back and posts them. Server
 * replies return through ScreenView_FuWuDingJia, which calls MasterAddPrice, MasterEditPrice or
 * MasterDeletePrice to move or update rows for the same XzId.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using BDFramework;
using BDFramework.UI;
using BDFramework.ResourceMgr;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;

/// <summary>
/// UI层级关系
/// </summary>
[UI(((int)WinEnum.FuWuDingJia), "Windows/FuWuDingJia")]
public class Window_FuWuDingJia : AWindow
{
    #region  临时
    [TransformPath("StatusBar")] public RawImage StatusBar;
    [TransformPath("TitleBar")] public RawImage TitleBar;
    [TransformPath("TitleBar/back")] public UIMessageButton btn_back;

    #endregion

    #region 头部功能切换
    //功能选项   
    [TransformPath("FunctionChoose/DaiXuanZe")] public UIMessageButton DaiXuanZe;
    [TransformPath("FunctionChoose/YiXuanZe")] public UIMessageButton YiXuanZe; 
    //指示线
    [TransformPath("FunctionChoose/Line")] public RawImage Line;
    //内容滚动区域
    [TransformPath("FunctionContent")] public Transform FunctionContent;
    #endregion

    #region 待选择
    //代选择服务预设
    [TransformPath("FunctionContent/daixuan/Viewport/Item")]public Transform transform_daixuan;
    //代选择服务内容
    [TransformPath("FunctionContent/daixuan/Viewport/Content")] public Transform transform_daixuanContent;
    //代选择服务无数据
    [TransformPath("FunctionContent/daixuan/Viewport/NoData")] public Transform transform_daixuanNoData;
    #endregion

    #region 已选择

    //已选择服务预设
    [TransformPath("FunctionContent/yixuan/Viewport/Item")] public Transform transform_yixuan;
    //已选择服务内容
    [TransformPath("FunctionContent/yixuan/Viewport/Content")] public Transform transform_yixuanContent;
    //已选服务无数据
    [TransformPath("FunctionContent/yixuan/Viewport/NoData")] public Transform transform_yixuanNoData;

    #endregion

    #region 添加服务
    /// <summary>
    /// This dialog is shared by adding and revising a service. Whichever path opens it first resets
    /// txt_Title and the two price button labels.
    /// </summary>
    [TransformPath("AddFuWu")]
    public Transform transform_AddFuWu ;
    //添加服务框标题
    [TransformPath("AddFuWu/Title/Text")] public Text txt_Title;
    //自询价格选择
    [TransformPath("AddFuWu/Type/SetPrice1")] public UIMessageButton btn_zxprice;
    //活动价格选择
    [TransformPath("AddFuWu/Type/SetPrice2")] public UIMessageButton btn_hdprice;
    //确认按钮
    [TransformPath("AddFuWu/Operation/Sure")] public UIMessageButton btn_Sure;
    //取消按钮
    [TransformPath("AddFuWu/Operation/Cencle")] public UIMessageButton btn_Cencle;
    #endregion

    #region 修改服务

    /// <summary>
    /// Opened from a selected row. btn_xgSure checks toggle_delete first and then toggle_revise,
    /// acting on XzId.
    /// </summary>
    [TransformPath("ReviseFuwu")]
    public Transform transform_ReviseFuwu;
    //修改服务
    [TransformPath("ReviseFuwu/Popup/revise")] public Toggle toggle_revise;
    //确认修改服务
    [TransformPath("ReviseFuwu/Operation/Sure")] public UIMessageButton btn_xgSure;
    //取消修改
    [TransformPath("ReviseFuwu/Operation/Cencle")] public UIMessageButton btn_xgCencle;
    //删除服务
    [TransformPath("ReviseFuwu/Popup/delete")] public Toggle toggle_delete;
    #endregion

    #region 设置服务价格
    //设置服务价格窗口
    [TransformPath("SetPriceDialog")] public Transform transform_SetPriceDialog;
    //价格列表
    [TransformPath("SetPriceDialog/Price")] public Transform transform_Prices;
    //价格预设
    [TransformPath("SetPriceDialog/Item")] public  Transform transform_PricesItem;
    //自定义价格输入框
    [TransformPath("SetPriceDialog/ZiDingYi/InputPrice")] public InputField txt_InputPrice;
    //自定义价格按钮
    [TransformPath("SetPriceDialog/ZiDingYi")] public Toggle toggle_ZiDingYi;
    //取消按钮
    [TransformPath("SetPriceDialog/Operation/Cancel")] public UIMessageButton btn_quxiao;
    //确认按钮
    [TransformPath("SetPriceDialog/Operation/Sure")] public UIMessageButton btn_queding;
 
    #endregion
    /// <summary>
    /// Starts with no price picked and the activity side targeted. keyValuePrice pairs each key
    /// with a value: the btn_zxprice dialog lists the keys and the btn_hdprice dialog lists the
    /// values. For example, the 168 entry offers 168 in the first dialog and 26 in the second.
    /// </summary>
    public Window_FuWuDingJia(string path) : base(path)
    {
        price = 0;
        IsHd = true;
        Dictionary<int, int> dic = new Dictionary<int, int>();
        dic.Add(138, 28);
        dic.Add(168, 26);
        dic.Add(198, 28);
        dic.Add(238, 33);
        dic.Add(268, 36);
        dic.Add(298, 38);
        dic.Add(338, 58);
        dic.Add(368, 68);
        dic.Add(398, 88);
        keyValuePrice = dic;
    }
    /// <summary>
    /// Set in Init so the response handlers in ScreenView_FuWuDingJia can reach the live window. It
    /// is null until the first Init.
    /// </summary>
    public static Window_FuWuDingJia _thisPage;
    /// <summary>
    /// The amount picked in the price dialog. Zero means nothing has been picked, and btn_queding
    /// rejects it.
    /// </summary>
    int price;
    /// <summary>
    /// True when the price dialog was opened from btn_hdprice, so btn_queding writes to that
    /// button's label. False when it was opened from btn_zxprice.
    /// </summary>
    bool IsHd;
    Dictionary<int, int> keyValuePrice;
    /// <summary>
    /// Entries from the server. A MasterId of zero marks an unselected entry and any positive
    /// MasterId a selected one. Row objects are named by entry Id so they can be found again with
    /// Find.
    /// </summary>
    List<LC_V_Master_Price> lC_V_Master_Prices;
    /// <summary>
    /// Id of the entry whose row was last clicked. The add and revise actions, and all three
    /// response handlers, look the entry up by this value.
    /// </summary>
    int XzId;
    /// <summary>
    /// 进入以编辑
    /// </summary>
    internal void MasterAddPrice()
    {
        // Runs after a successful add reply. btn_Sure already set the entry's two prices locally
        // before posting, so the new selected row can show them without reading the reply. The
        // entry's unselected row is destroyed and a selected row is built in its place, named by
        // Id for later Find calls.
        var m = lC_V_Master_Prices.Find(n => n.Id == XzId);
        GameObject.Destroy(transform_daixuanContent.Find(m.Id.ToString()).gameObject);
        // A positive MasterId is what marks the entry as selected, both for btn_Sure's add-or-edit
        // choice and for LoadData's split.
        m.MasterId = UserData.instance.MasterId;
        m.QTypeId = XzId;
        Transform transform = GameObject.Instantiate(transform_yixuan);
        transform.name = m.Id.ToString();
        transform.GetChild(0).GetComponent<RoundedRawImage>().texture =BResources.Load<Texture2D>("PicZiXun", m.Icon);
        //服务名称
        transform.GetChild(1).GetComponent<Text>().text = m.QTypeName;
        // Children 4 and 5 of the selected-row template hold the two price labels, in the same
        // order LoadData fills them.
        transform.GetChild(4).GetComponent<Text>().text = string.Format("￥{0}", m.ZxPrice);
        transform.GetChild(5).GetComponent<Text>().text = string.Format("￥{0}", m.HdPrice);

        transform.GetComponent<UIMessageButton>().AddClickEvent(()=> {
            XzId =m.Id;
            transform_ReviseFuwu.gameObject.SetActive(true);
        });

        transform.gameObject.SetActive(true);
        // Passing false keeps the template's local layout under the content parent.
        transform.SetParent(transform_yixuanContent, false);
    }

    /// <summary>
    /// 编辑以添加服务
    /// </summary>
    /// <param name="ZxPrice"></param>
    /// <param name="HdPrice"></param>
    internal void MasterEditPrice(int ZxPrice, int HdPrice)
    {
        // Applies the prices returned in the edit reply to the entry at XzId. The existing row's
        // labels are rewritten in place rather than the row being rebuilt.
        var m = lC_V_Master_Prices.Find(n => n.Id == XzId);
        m.ZxPrice = ZxPrice;
        m.HdPrice = HdPrice;
        Transform transform = transform_yixuanContent.Find(m.Id.ToString());
        transform.GetChild(4).GetComponent<Text>().text = string.Format("￥{0}", m.ZxPrice);
        transform.GetChild(5).GetComponent<Text>().text = string.Format("￥{0}", m.HdPrice);
    }

    /// <summary>
    /// 删除服务
    /// </summary>
    /// <param name="Id"></param>
    internal void MasterDeletePrice(int Id)
    {
        // The reverse of MasterAddPrice. The entry at XzId loses its selected row, and its
        // MasterId and QTypeId are reset to zero so it counts as unselected again. It then gets a
        // fresh unselected row with the add-dialog click handler.
        var Data = lC_V_Master_Prices.Find(n => n.Id == XzId);
        GameObject.Destroy(transform_yixuanContent.Find(Data.Id.ToString()).gameObject);
        
        Data.MasterId = 0;
        Data.QTypeId = 0;
        Transform transform = GameObject.Instantiate(transform_daixuan);
        transform.name = Data.Id.ToString();
        transform.GetChild(0).GetComponent<RoundedRawImage>().texture =BResources.Load<Texture2D>("PicZiXun", Data.Icon);
        //服务名称
        transform.GetChild(1).GetComponent<Text>().text = Data.QTypeName;
        // Unselected rows show Detail in child 2, in place of the price labels that selected rows
        // carry in children 4 and 5.
        transform.GetChild(2).GetComponent<Text>().text = Data.Detail;

        transform.GetComponent<UIMessageButton>().AddClickEvent(() => {
            XzId = Data.Id;
            txt_Title.text = string.Format("添加{0}服务到已选择", Data.QTypeName);
            //设置价格
            btn_hdprice.transform.GetChild(0).GetComponent<Text>().text = "去设置";
            //服务价格
            btn_zxprice.transform.GetChild(0).GetComponent<Text>().text = "去设置";
            transform_AddFuWu.gameObject.SetActive(true);

        });

        transform.gameObject.SetActive(true);
        transform.SetParent(transform_daixuanContent, false);
    }
    public override void Init()
    {

        // This must run before any add, edit or delete reply is handled, since the screen view
        // reaches the window only through this field.
        _thisPage = this;
        base.Init();
        // The tint comes from the SkinColor preference and falls back to a fixed hex default when
        // the key is absent. It is applied to both bars and to the tab indicator.
        Color color= CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
        StatusBar.color = color;
        TitleBar.color = color;
        Line.color = color;
        btn_back.AddClickEvent(() =>
        {
            //返回
            CommonUtil.BackPage();
        });         

        DaiXuanZe.AddClickEvent(() =>
        {    
            // Tab switch: the indicator goes to -180 and the content strip to 360 over 0.3
            // seconds. The other tab uses the mirrored positions 180 and -360.
            Line.transform.DOLocalMoveX(-180, 0.30f);
            FunctionContent.DOLocalMoveX(360, 0.30f);
        });
        YiXuanZe.AddClickEvent(() =>
        {
            Line.transform.DOLocalMoveX(180, 0.30f);
            FunctionContent.DOLocalMoveX(-360, 0.30f);
        });

        #region 添加服务

        //确认添加
        btn_Sure.AddClickEvent(() => {
            // Strips every non-digit, so "￥168" gives 168; the unset prompt text has no digits and
            // asks the user to choose a price.
            int ZxPrice, HdPrice;
            if (!int.TryParse(Regex.Replace(btn_zxprice.transform.GetChild(0).GetComponent<Text>().text, "[^0-9]+", string.Empty), out ZxPrice)
                || !int.TryParse(Regex.Replace(btn_hdprice.transform.GetChild(0).GetComponent<Text>().text, "[^0-9]+", string.Empty), out HdPrice))
            {
                CommonUtil.Toast("请选择价格");
                return;
            }
            // A MasterId of zero means the entry is not selected yet, so this is an add. The
            // prices are stored on the entry now because MasterAddPrice builds its row from them.
            // For an edit nothing is stored here, since MasterEditPrice takes the prices from the
            // reply.
            var Data = lC_V_Master_Prices.Find(n => n.Id == XzId);
            //设置价格
            if (Data.MasterId == 0)
            {
                Data.HdPrice = HdPrice;
                Data.ZxPrice = ZxPrice;
                MonoSingleton<HttpHelper>.instance.RequestPost("ds/MasterAddPrice", $"MasterId={UserData.instance.MasterId}&QTypeId={XzId}&ZxPrice={ZxPrice}&HdPrice={HdPrice}", null);
            }
            else
            {                    
                MonoSingleton<HttpHelper>.instance.RequestPost("ds/MasterEditPrice", $"MasterId={UserData.instance.MasterId}&QTypeId={XzId}&ZxPrice={ZxPrice}&HdPrice={HdPrice}", null);
            }

            // The dialog closes right after the post. Row changes happen later in the response
            // handlers, and only when ReturnCode is 0.
            transform_AddFuWu.gameObject.SetActive(false);
        });

        //取消修改
        btn_Cencle.AddClickEvent(() => {
            transform_AddFuWu.gameObject.SetActive(false);
        });
        #endregion

        #region 修改 删除服务
        //取消修改
        btn_xgCencle.AddClickEvent(() => {
            transform_ReviseFuwu.gameObject.SetActive(false);
        });

        //确认修改
        btn_xgSure.AddClickEvent(() => {
            // The revise branch pre-fills the add dialog with the current prices so btn_Sure can
            // parse them unchanged. Because MasterId is nonzero, btn_Sure then posts an edit.
            if (toggle_delete.isOn)
            {
                MonoSingleton<HttpHelper>.instance.RequestPost("ds/MasterDeletePrice", $"MasterId={UserData.instance.MasterId}&QTypeId={XzId}", null);
                transform_ReviseFuwu.gameObject.SetActive(false);
            }
            else if (toggle_revise.isOn)
            {
                var Data = lC_V_Master_Prices.Find(n => n.Id == XzId);
                txt_Title.text = string.Format("修改{0}服务价格", Data.QTypeName);
                //设置价格
                btn_hdprice.transform.GetChild(0).GetComponent<Text>().text = string.Format("￥{0}", Data.HdPrice);
                //服务价格
                btn_zxprice.transform.GetChild(0).GetComponent<Text>().text = string.Format("￥{0}", Data.ZxPrice);
                transform_AddFuWu.gameObject.SetActive(true);
                transform_ReviseFuwu.gameObject.SetActive(false);
            }
            else
            {
                CommonUtil.Toast("请选择您要进行的操作");
            }
      

   
        });
        #endregion

        #region 设置价格
        
        //自定义价格的开关
        toggle_ZiDingYi.onValueChanged.AddListener(obj => {
            // Switching the custom toggle in either direction reuses any typed amount. An empty
            // box leaves price as it was.
            if (!string.IsNullOrEmpty(txt_InputPrice.text))
            {
                price = int.Parse(txt_InputPrice.text);
            }
        });

        //取消设置价格
        btn_quxiao.AddClickEvent(() => {
            // Resetting price here means that a later confirm without a fresh pick is rejected.
            price = 0;
            transform_SetPriceDialog.gameObject.SetActive(false);
        });

        //确定设置价格
        btn_queding.AddClickEvent(() => {
            // Zero is the nothing-picked marker, so a custom amount of 0 is rejected too. The
            // amount goes only into the button label, and btn_Sure reads it back from there.
            if (price == 0)
            {
                CommonUtil.Toast("请选择价格");
                return;
            }
            if (IsHd)
            {  
                btn_hdprice.transform.GetChild(0).GetComponent<Text>().text = string.Format("￥{0}", price);
            }
            else
            {
                btn_zxprice.transform.GetChild(0).GetComponent<Text>().text = string.Format("￥{0}", price);
            }
            transform_SetPriceDialog.gameObject.SetActive(false);
        });

        //活动价格
        btn_hdprice.AddClickEvent(()=> {
            IsHd = true;
            price = 0;
            txt_InputPrice.text = string.Empty;
            toggle_ZiDingYi.isOn = false;
            
            // Destroy takes effect at the end of the frame, so childCount stays stable during this
            // loop and every old option is removed.
            for (int i = 0; i < transform_Prices.childCount; i++)
            {
                GameObject.Destroy(transform_Prices.GetChild(i).gameObject);
            }

            // Each option shows the dictionary value and, when switched on, sets price to that
            // value. For the 168 entry that is 26.
            foreach (var item in keyValuePrice)
            {
                Transform tr = GameObject.Instantiate(transform_PricesItem);

                tr.GetChild(1).GetComponent<Text>().text = string.Format("￥{0}", item.Value);
                tr.GetComponent<Toggle>().onValueChanged.AddListener(obj => {
                    if (obj)
                    {
                        price = item.Value;
                    }
                });

                tr.gameObject.SetActive(true);
                tr.SetParent(transform_Prices, false);
            }
            transform_SetPriceDialog.gameObject.SetActive(true);
        });

        //服务价格
        btn_zxprice.AddClickEvent(() => {
            IsHd = false;
            price = 0;
            txt_InputPrice.text = string.Empty;
            toggle_ZiDingYi.isOn = false;
            for (int i = 0; i < transform_Prices.childCount; i++)
            {
                GameObject.Destroy(transform_Prices.GetChild(i).gameObject);
            }

            // Same rebuild as for btn_hdprice, except that options show and pick the dictionary
            // key, so the 168 entry yields 168.
            foreach (var item in keyValuePrice)
            {
                Transform tr = GameObject.Instantiate(transform_PricesItem);

                tr.GetChild(1).GetComponent<Text>().text = string.Format("￥{0}", item.Key);
                tr.GetComponent<Toggle>().onValueChanged.AddListener(obj => {
                    if (obj)
                    {
                        price = item.Key;
                    }
                });

                tr.gameObject.SetActive(true);
                tr.SetParent(transform_Prices, false);
            }

         
            transform_SetPriceDialog.gameObject.SetActive(true);
        });

        //监听输入框
        txt_InputPrice.onValueChanged.AddListener(str => {
            // Typing sets price to the typed amount and switches the custom toggle on, which fires
            // its listener if it was off. Clearing the box keeps the previous price.
            if (!string.IsNullOrEmpty(str))
            {
                price = int.Parse(str);
            }
            toggle_ZiDingYi.isOn = true;                          
        });

        #endregion

    }
    /// <summary>
    /// 首次加载数据
    /// </summary>
    public override void FirstLoadData()
    {
        // Reads the list stored under the key registered by ScreenView_FuWuDingJia. Its ReturnData
        // is a JSON array of LC_V_Master_Price.
        var Data = NetMessage.GetDataManager<ApiResult>("ds/MasterSetPriceList", true);
        lC_V_Master_Prices = LitJson.JsonMapper.ToObject<List<LC_V_Master_Price>>(Data.ReturnData);
        LoadData();
        base.FirstLoadData();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void LoadData()
    {
        // Entries are split by MasterId. Zero goes to the unselected list with the add-dialog
        // handler, and a positive value goes to the selected list with the revise handler. A list
        // that comes out empty shows its NoData object instead.
        var daixuan = lC_V_Master_Prices.FindAll(n => n.MasterId == 0);
        if (daixuan.Count > 0)
        {
            foreach (var item in daixuan)
            {
                Transform transform = GameObject.Instantiate(transform_daixuan);
                transform.name = item.Id.ToString();
                transform.GetChild(0).GetComponent<RoundedRawImage>().texture = BResources.Load<Texture2D>("PicZiXun", item.Icon);
                //服务名称
                transform.GetChild(1).GetComponent<Text>().text = item.QTypeName;
                transform.GetChild(2).GetComponent<Text>().text = item.Detail;
                transform.GetComponent<UIMessageButton>().AddClickEvent(() => {
                    // Opening the add dialog resets both price labels to the unset prompt.
                    // btn_Sure cannot parse that prompt as a number until prices are picked.
                    XzId = item.Id;
                    txt_Title.text = string.Format("添加{0}服务到已选择", item.QTypeName);
                    //设置价格
                    btn_hdprice.transform.GetChild(0).GetComponent<Text>().text = "去设置";
                    //服务价格
                    btn_zxprice.transform.GetChild(0).GetComponent<Text>().text = "去设置";
                    transform_AddFuWu.gameObject.SetActive(true);

                });

                transform.gameObject.SetActive(true);
                transform.SetParent(transform_daixuanContent, false);
            }
        }
        else
        {
            transform_daixuanNoData.gameObject.SetActive(true);
        }

        var yixuan = lC_V_Master_Prices.FindAll(n => n.MasterId > 0);
        if (yixuan.Count > 0)
        {
            foreach (var item in yixuan)
            {
                Transform transform = GameObject.Instantiate(transform_yixuan);
                transform.name = item.Id.ToString();
                transform.GetChild(0).GetComponent<RoundedRawImage>().texture =  BResources.Load<Texture2D>("PicZiXun", item.Icon);
                //服务名称
                transform.GetChild(1).GetComponent<Text>().text = item.QTypeName;
                transform.GetChild(4).GetComponent<Text>().text = string.Format("￥{0}",item.ZxPrice);
                transform.GetChild(5).GetComponent<Text>().text = string.Format("￥{0}", item.HdPrice);

                transform.GetComponent<UIMessageButton>().AddClickEvent(() => {
                    XzId = item.Id;
                    transform_ReviseFuwu.gameObject.SetActive(true);
                });

                transform.gameObject.SetActive(true);
                transform.SetParent(transform_yixuanContent, false);
            }
        }
        else
        {
            transform_yixuanNoData.gameObject.SetActive(true);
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
