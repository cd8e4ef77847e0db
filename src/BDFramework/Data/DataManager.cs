/*
 * Holds shared app data behind a lazily created single instance. Some properties store values in
 * ConnecteManager under fixed string keys, and the local methods wrap Unity PlayerPrefs.
 */
using BDFramework;
using UnityEngine;
using System;
using BDFramework.Mgr;
using BDFramework.ResourceMgr;

namespace BDFramework.Data
{
    /// <summary>
    /// 数据管理器 
    /// </summary>
    public class DataManager 
    {
        public DataManager() { }

        /// <summary>
        /// Holds the object that instance creates on its first read.
        /// </summary>
        private static DataManager i;

        public static DataManager instance
        {
            get
            {
                // The first read of instance creates it; later reads return the same object.
                if (i == null)
                {
                    i = new DataManager();
                }
                return i;
            }
        }

        #region 共用数据存储
        /// <summary>
        /// 是否是请求进入登录 用于显示跳转登录前请求弹框
        /// </summary>
        public bool isRequestedLogin = false;

        /// <summary>
        /// 回调跳转家庭圈
        /// </summary>
        public Action ToFamilyCircleCallBack
        {
            // Get and set go through the user-level store under the key ToFamilyCircleCallBack, so
            // the value is shared with any other code that uses that key there.
            get { return ConnecteManager.GetDataManagerUser<Action>("ToFamilyCircleCallBack"); }
            set { ConnecteManager.AddDataManagerUser("ToFamilyCircleCallBack", value); }
        }

        /// <summary>
        /// 跳转消息遍历服的原始数据
        /// </summary>
        public string FirstToGamePageJson
        {
            // This value and GameServerIP are kept in the game-level store rather than the user
            // one, keyed by the property name.
            get { return ConnecteManager.GetDataManagerGame<string>("FirstToGamePageJson"); }
            set { ConnecteManager.AddDataManagerGame("FirstToGamePageJson", value ); }
        }

        /// <summary>
        /// 录制ip
        /// </summary>
        public string GameServerIP
        {
            get { return ConnecteManager.GetDataManagerGame<string>("GameServerIP"); }
            set { ConnecteManager.AddDataManagerGame("GameServerIP", value); }
        }
        #endregion

        #region 本地数据处理

        /// <summary>
        /// These values persist across app runs through PlayerPrefs.
        /// </summary>
        public void SetLocalString(string _Key, string _Value)
        {
            PlayerPrefs.SetString(_Key, _Value);
        }
        /// <summary>
        /// PlayerPrefs returns an empty string for a key that was never set; the int and float
        /// getters below return 0 in that case.
        /// </summary>
        public string GetLocalString(string _Key)
        {
            return PlayerPrefs.GetString(_Key);
        }
        public void SetLocalInt(string _Key, int _Value)
        {
            PlayerPrefs.SetInt(_Key, _Value);
        }
        public int GetLocalInt(string _Key)
        {
            return PlayerPrefs.GetInt(_Key);
        }
        public void SetLocalFloat(string _Key, float _Value)
        {
            PlayerPrefs.SetFloat(_Key, _Value);
        }
        public float GetLocalFloat(string _Key)
        {
            return PlayerPrefs.GetFloat(_Key);
        }
        #endregion
    }
}
