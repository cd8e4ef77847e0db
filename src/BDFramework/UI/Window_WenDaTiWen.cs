/*
 * Question-picking window: FirstLoadData builds one toggle per entry in
 * MasterHelper.Master_Questions, then a custom-question toggle and a hidden text box, all under
 * the scroll content, and restores any earlier choice. Selection state lives in MasterHelper: QId
 * holds the chosen question's Id, 0 for the custom question, and -1 for none. The Next button
 * checks that state, copies custom text into MasterHelper.Question, and calls
 * MasterHelper.ToChooseDaShi(3). Its click handler reads transform_txt, which only FirstLoadData
 * creates.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace BDFramework.UI
{
    [UI((int)WinEnum.WenDaTiWen, "Windows/WenDaTiWen")]
    public class Window_WenDaTiWen : AWindow
    {
        [TransformPath(@"StatusBar")]
        public RawImage StatusBar;

        [TransformPath(@"TitleBar")]
        public RawImage TitleBar;

        [TransformPath(@"TitleBar/back")]
        public UIMessageButton btn_back;

        [TransformPath(@"ScrollView/Viewport/question")]
        public Transform transform_question;

        [TransformPath(@"ScrollView/Viewport/customize")]
        public Transform transform_customize;

        [TransformPath(@"ScrollView/Viewport/Description")]
        public Transform transform_Description;

        [TransformPath(@"ScrollView/Viewport/Content")]
        public Transform transform_Content;

        [TransformPath(@"ScrollView/Scrollbar")]
        public Scrollbar _Scrollbar;

        [TransformPath(@"Next")]
        public UIMessageButton btn_Next;

        /// <summary>
        /// Instance of the Description template made in FirstLoadData; child 1 holds the InputField
        /// for the custom question.
        /// </summary>
        private Transform transform_txt;
        public Window_WenDaTiWen(string path) : base(path) { }

        public override void Init()
        {
            base.Init();

            //皮肤颜色获取
            Color ThisSkin = CommonUtil.HexToColor(PlayerPrefs.GetString("SkinColor", "e81123"));
            StatusBar.color = ThisSkin;
            TitleBar.color = ThisSkin;
            transform_question.Find("Background/Checkmark").GetComponent<Image>().color = ThisSkin;
            transform_customize.Find("Background/Checkmark").GetComponent<Image>().color = ThisSkin;
            btn_Next.GetComponent<RawImage>().color = ThisSkin;

            btn_back.AddClickEvent(() =>
            {
                CommonUtil.BackPage();
            });

            btn_Next.AddClickEvent(() =>
            {
                // QId 0 means the custom option is selected, so its text must be non-empty and is
                // saved; -1 means nothing is selected; any other value goes straight on.
                if (MasterHelper.QId == 0)
                {
                    string _customize = transform_txt.GetChild(1).GetComponent<InputField>().text;
                    if (string.IsNullOrEmpty(_customize))
                    {
                        CommonUtil.Toast("请简略描述问题！");
                        return;
                    }
                    MasterHelper.Question = _customize;
                }
                else if (MasterHelper.QId == -1)
                {
                    CommonUtil.Toast("请选择问题！");
                    return;
                }
                MasterHelper.ToChooseDaShi(3);
            });
        }

        public override void FirstLoadData()
        {
            int Index = 0;
            foreach (LC_T_Master_Question item in MasterHelper.Master_Questions)
            {
                Index++;
                Transform _question = GameObject.Instantiate(transform_question);
                // Labels are numbered from 1 in list order, and each toggle is named after its
                // question Id so a saved QId can be found again by name at the end.
                _question.GetChild(1).GetComponent<Text>().text = $"{Index}.{item.Title}";
                _question.name = item.Id.ToString();
                _question.GetComponent<Toggle>().onValueChanged.AddListener((bool obj) =>
                {
                    if (obj)
                    {
                        _question.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
                        // Only the on transition writes MasterHelper; turning a toggle off
                        // recolors it but leaves QId as it was.
                        MasterHelper.QTypeId = item.QTypeId;
                        MasterHelper.QId = item.Id;
                    }
                    else
                    {
                        _question.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                    }
                });
                _question.gameObject.SetActive(true);
                _question.SetParent(transform_Content, false);
            }

            Transform _customize = GameObject.Instantiate(transform_customize);
            // The custom entry is numbered after the last question, e.g. three questions give
            // "4.", and named "0" to match QId 0.
            _customize.GetChild(1).GetComponent<Text>().text = $"{Index + 1}.自定义问题（限一个问题）";
            _customize.name = "0";
            _customize.GetComponent<Toggle>().onValueChanged.AddListener((bool obj) =>
            {
                if (obj)
                {
                    MasterHelper.QId = 0;
                    transform_txt.gameObject.SetActive(true);
                    _customize.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("ffffff");
                    // The getter itself sets the scrollbar to 0 and returns 0, so the tween runs
                    // from 0 to 0 and the bar is at 0 at once.
                    DOTween.To(() => _Scrollbar.value = 0.0f, v => _Scrollbar.value = v, 0, 0.5f).SetEase(Ease.InElastic);
                }
                else
                {
                    transform_txt.gameObject.SetActive(false);
                    _customize.GetChild(1).GetComponent<Text>().color = CommonUtil.HexToColor("323232");
                }
            });
            _customize.gameObject.SetActive(true);
            _customize.SetParent(transform_Content, false);

            // Created after the custom toggle so the text box sits directly below it; it starts
            // hidden and is prefilled with any text kept from an earlier visit.
            transform_txt = GameObject.Instantiate(transform_Description);
            if (!string.IsNullOrEmpty(MasterHelper.Question))
            {
                transform_txt.GetChild(1).GetComponent<InputField>().text = MasterHelper.Question;
            }
            transform_txt.gameObject.SetActive(false);
            transform_txt.SetParent(transform_Content, false);

            // QId -1 skips restoring; otherwise setting isOn fires the toggle's listener, which
            // recolors it and, for 0, shows the text box.
            if (MasterHelper.QId >= 0)
            {
                transform_Content.Find(MasterHelper.QId.ToString()).GetComponent<Toggle>().isOn = true;
            }

            base.FirstLoadData();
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
}
