/*
 * Builds the lamp list for the GongDengPage window once, in Init, from BlessTowerHelper's goods
 * and purchase records. Each goods entry with GoodType 9 becomes a row cloned from transform_Item,
 * ordered by Label descending and then by Price ascending. A purchased lamp shows its remaining
 * days, while an unpurchased one shows child 3 instead. Clicking a row passes the lamp code to
 * BlessTowerHelper.GetLampPrice.
 */
using System.Linq;
using BDFramework.ResourceMgr;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

//注册Key 到时候用这个找UI
/// <summary>
/// UI层级关系
/// </summary>
[UI(((int)WinEnum.GongDengPage), "Windows/GongDengPage")]
public class Window_GongDengPage : AWindow
{
    #region 头部组件

    //返回
    [TransformPath("Title/back")] public UIMessageButton btn_back;
    [TransformPath("ScrollView/Viewport/Content")] public Transform transform_Content;
    [TransformPath("ScrollView/Viewport/Item")] public Transform transform_Item;
    #endregion
    public Window_GongDengPage(string path) : base(path)
    {

    }
    public override void Init()
    {
        base.Init();

        btn_back.AddClickEvent(() =>
        {
            //返回
            CommonUtil.BackPage();
        });

        int i = 0;
        foreach (var item in BlessTowerHelper.blessTowerMyGods.FindAll(n=>n.GoodType== 9).OrderByDescending(n=>n.Label).ThenBy(n=>n.Price))
        {
            Transform transform = GameObject.Instantiate(transform_Item);

            // Children 0 and 1 are switched on for the first row of each group of three, that is
            // rows 0, 3, 6 and so on.
            if (i % 3 == 0)
            {
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(true);
            }
            transform.GetChild(2).GetComponent<Image>().sprite = BResources.LoadSprite("PicDeng",item.Code.ToString());

            // A lamp counts as bought when a purchase record has the same LampCode. Find takes the
            // first match.
            BlessTowerLampBuyRecord blessTowerLampBuy = BlessTowerHelper.blessTowerLampBuys.Find(n => n.LampCode == item.Code);

            if (blessTowerLampBuy != null)
            {
                transform.GetChild(3).gameObject.SetActive(false);
                
                // TimeSpan.Days truncates, so the count is rounded up by adding one. For example,
                // 2.5 days left gives 2 and shows 3. Anything under a day, including an expiry
                // already past, shows 1.
                int Day = (blessTowerLampBuy.ExpireTime- System.DateTime.Now).Days;
                transform.GetChild(6).GetChild(0).GetComponent<Text>().text = string.Format("剩余约{0}天", Day > 0 ? (Day + 1).ToString() : "1");
            }
            else
            {
                transform.GetChild(3).gameObject.SetActive(true);
            }
            
            transform.GetChild(4).gameObject.SetActive(item.Label > 0 ? true : false);
            transform.GetChild(5).GetComponent<Text>().text =item.Name;
            transform.GetComponent<UIMessageButton>().AddClickEvent(() => {
            BlessTowerHelper.GetLampPrice(item.Code);
            });

            transform.gameObject.SetActive(true);
            transform.SetParent(transform_Content, false);

            i++;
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
