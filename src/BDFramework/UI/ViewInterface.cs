using UnityEngine;

namespace BDFramework.UI
{
    /// <summary>
    /// ui枚举-事件类型
    /// </summary>
    public enum ComponentType
    {
        /// <summary>
        /// image
        /// </summary>
        Image,
        /// <summary>
        /// text
        /// </summary>
        Text,
        /// <summary>
        /// toggle
        /// </summary>
        Toggle,
        /// <summary>
        /// slider
        /// </summary>
        Slider,
        /// <summary>
        /// ScrollBar组件
        /// </summary>
        ScrollBar,
        /// <summary>
        /// 文本输入框
        /// </summary>
        InputField,
    }

    /// <summary>
    /// ui枚举-时间响应函数
    /// </summary>
    public enum CustomField
    {
        /// <summary>
        /// 空
        /// </summary>
        Null,
        /// <summary>
        /// GameObject
        /// </summary>
        ResourcePath,
        /// <summary>
        /// 显示隐藏，transainfo1
        /// 监听(true/false)
        /// </summary>
        GameObjectActive,
        /// <summary>
        /// 组件开关
        /// </summary>
        ComponentEnable,
    }

    /// <summary>
    /// 界面接口
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// 数据绑定器
        /// </summary>
        global::DataListenerService Model { get; }

        /// <summary>
        /// 绑定界面节点
        /// </summary>
        UnityEngine.Transform Transform { get; }

        /// <summary>
        /// 显示
        /// </summary>
        void Show();
        /// <summary>
        /// 隐藏
        /// </summary>
        void Hide();

        /// <summary>
        /// 提供数据绑定接口
        /// </summary>
        void BindModel();

        /// <summary>
        /// 销毁
        /// </summary>
        void Destory();
    }

    /// <summary>
    /// 界面控制器接口
    /// </summary>
    public interface IViewControl
    {
        /// <summary>
        /// 数据绑定器
        /// </summary>
        global::DataListenerService Model { get; }

        /// <summary>
        /// 提供数据绑定接口
        /// </summary>
        void BindModel();

        /// <summary>
        /// 界面进入
        /// </summary>
        void Enter();

        /// <summary>
        /// 退出界面
        /// </summary>
        void Exit();
    }

    /// <summary>
    /// 界面层级
    /// </summary>
    public enum UILayer
    {
        /// <summary>
        /// Layer order follows the values, from Bottom at 0 up to Top at 2, so a higher value
        /// presumably sits above a lower one.
        /// </summary>
        Bottom = 0,
        Center = 1,
        Top = 2
    }
}
