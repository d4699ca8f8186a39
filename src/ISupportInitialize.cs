namespace Hotfix
{
    /// <summary>
    /// Lets an object finish its own set-up after deserialization; JsonHelper calls EndInit once all fields are filled.
    /// </summary>
    public interface ISupportInitialize
    {
        void BeginInit();

        void EndInit();
    }
}
