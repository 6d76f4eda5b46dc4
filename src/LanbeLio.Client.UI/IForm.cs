namespace LanbeLio.Client.UI
{
    /// <summary>
    /// Summary description for IForm.
    /// </summary>
    public interface IForm
    {
        /// <summary>
        /// A Form subclass satisfies this through its inherited public Show method.
        /// </summary>
        void Show();
    }
}
