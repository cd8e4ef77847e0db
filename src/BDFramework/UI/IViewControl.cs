namespace BDFramework.UI
{
    /// <summary>
    /// 控制类
    /// </summary>
    public interface IViewControl
    {
        /// <summary>
        /// 绑定的数据
        /// </summary>
        DataListenerService Model { get; }


        /// <summary>
        /// 子界面绑定数据
        /// </summary>
        void BindModel();


        /// <summary>
        /// 进入
        /// </summary>
        void Enter();


        /// <summary>
        /// 退出
        /// </summary>
        void Exit();
    }
}
