/*
 * Contract for logic starters: BDLauncher calls Start once, then Update and LateUpdate every
 * frame.
 */
namespace BDFramework.GameStart
{
    /// <summary>
    /// 逻辑启动器接口
    /// </summary>
    public interface IGameStart
    {
        void Start();

        void Update();

        void LateUpdate();
    }
}
