/*
 * Hotfix-side start-up class marked with GameStartAtrribute(1). Start caps the frame rate and
 * registers the global login redirect on the "NetData" listener, while Update and LateUpdate do
 * nothing.
 */
using BDFramework.GameStart;
using BDFramework.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Code.Game
{
    /// <summary>
    /// 逻辑启动器
    /// </summary>
    [GameStartAtrribute(1)]
    public class HotfixGameStart : IGameStart
    {
        public HotfixGameStart()
        {


        }

       

        public void Start()
        {
            // Rendering is limited to 24 frames per second.
            Application.targetFrameRate = 24;
            // Logs a startup message in red, which confirms that the hotfix start-up class was
            // reached.
            BDebug.Log("hotfix代码 启动器连接成功!", "red");
            // 游客(UserId 0)操作需登录时发出 "ErrorLogin"+LoadDllExtraPath：打开登录页
            DataListenerServer.Create("NetData").AddListenerMany("ErrorLogin" + BDFramework.BDLauncher.LoadDllExtraPath, o => CommonUtil.NextPage("LoginRegisterPage"));
        }


        public void Update()
        {
        }

        public void LateUpdate()
        {
        }
    }
}
