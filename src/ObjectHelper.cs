namespace Hotfix
{
    /// <summary>
    /// 对象相关辅助
    /// </summary>
    public static class ObjectHelper
    {
        /// <summary>
        /// 交换
        /// </summary>
        /// <param name="t1"></param>
        /// <param name="t2"></param>
        /// <typeparam name="T"></typeparam>
        public static void Swap<T>(ref T t1, ref T t2)
        {
            // The temporary holds t1 so it is not lost when t2 is written into it.
            var t3 = t1;
            t1 = t2;
            t2 = t3;
        }
    }
}
