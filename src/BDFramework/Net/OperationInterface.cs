/*
 * Contract requiring one parameterless BindCode method from implementers.
 */
namespace BDFramework.Net
{
    public interface OperationInterface
    {
        void BindCode();
    }
}
