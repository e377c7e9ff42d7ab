namespace GartaZa
{
    /// <summary>
    /// Controller of the task reward popup; it holds no state or listeners of its own.
    /// </summary>
    public class GetTaskRewardCtrl : BaseCtrl
    {
    }
}
