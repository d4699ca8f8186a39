/*
 * Formats an exception for logs; when Define.IsILRuntime is set, the value stored under
 * Data["StackTrace"] comes first.
 */
using System;
using Model;

namespace Hotfix
{
    public static class ExceptionHelper
    {
        public static string ToStr(this Exception exception)
        {
            if (Define.IsILRuntime)
            {
                return $"{exception.Data["StackTrace"]} \n\n {exception}";
            }

            return exception.ToString();
        }
    }
}
