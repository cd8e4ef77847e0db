/*
 * Screen entry for the login/register window. It loads and unloads WinEnum.LoginRegisterPage like
 * the other screen views but keeps its own listener on the "NetData" channel.
 * ScreenViewCodeBinding registers three operation names through the local BlindCode helper, and
 * each forwards its payload as ApiResult to Window_LoginRegisterPage._thisPage.
 */
using BDFramework.ScreenView;
using BDFramework.UI;
using EvtaNorSDK;
using System;
using UnityEngine;
using LitJson;
using UnityEngine.UI;

[ScreenView("LoginRegisterPage" ,false)]
public class ScreenView_LoginRegisterPage : IScreenView
{
    #region 页面成员

    public string Name { get; private set; }

    /// <summary>
    /// 加载的时候是否加载页面，
    /// true：加载  false：不加载
    /// </summary>
    public bool IsLoad { get; private set; }
    
    /// <summary>
    /// Created once per instance when the object is constructed, so every BlindCode call on this
    /// object registers on the same "NetData" listener.
    /// </summary>
    protected DataListenerService listener = DataListenerServer.Create("NetData");
    protected void BlindCode(string optname, Action<object> action, bool IsMany = false)
    {
        // The name is added as a data entry before the listener is attached to it. IsMany is
        // passed through unchanged and is false unless a caller sets it.
        this.listener.AddData(optname);
        this.listener.AddListenerMany(optname, action, IsMany);
    }
    #endregion

    #region 公共方法

    /// <summary>
    /// 开始关闭页面
    /// </summary>
    public void BeginExit()
    {
        this.IsLoad = false;
        
        //关闭ui
        UIManager.instance.UnLoadWindows((int) WinEnum.LoginRegisterPage);
    }

    /// <summary>
    /// 开始初始化
    /// </summary>
    public void BeginInit(bool IsLoadPage = true)
    {
        IsLoad = IsLoadPage;

        //初始化UI
        UIManager.instance.LoadWindows((int) WinEnum.LoginRegisterPage);
        if (IsLoadPage)
        {
            UIManager.instance.ShowWindow((int) WinEnum.LoginRegisterPage);
        }

        Debug.Log("进入  RegisterPage");
    }

    /// <summary>
    /// 代码绑定方法
    /// </summary>
    public void ScreenViewCodeBinding()
    {
        BlindCode("GetVerifyCode", (obj) =>
        {
            Window_LoginRegisterPage._thisPage.HandleVerifyCode((ApiResult)obj);
        });// 获取验证码
        BlindCode("GetSmsCode", (obj) =>
        {
            Window_LoginRegisterPage._thisPage.HandleSmsCode((ApiResult)obj);
        });// 获取验证码
        BlindCode("Login", (obj) => {
            Window_LoginRegisterPage._thisPage.HandleZhuChe((ApiResult)obj);
        });// 登录接口
    }
    
    #endregion

}
