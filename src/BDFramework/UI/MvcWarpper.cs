/*
 * Pairs a view with its controller under one name. Enter shows the view before the controller
 * enters, and Exit hides it before the controller exits, so both fields must be set first.
 */
namespace BDFramework.UI
{
    /// <summary>
    /// MVC封装
    /// </summary>
    public class MvcWarpper
    {
        public string Name;

        public IViewControl ViewControl;

        public IView View;

        public MvcWarpper()
        {
        }

        public void Enter()
        {
            this.View.Show();
            this.ViewControl.Enter();
        }

        public void Exit()
        {
            this.View.Hide();
            this.ViewControl.Exit();
        }
    }
}
