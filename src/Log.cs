/*
 * Forwards each Hotfix logging call, one for one, to the Model.Log method of the same name, so
 * hotfix code can log through Hotfix.Log while the output goes through Model.Log. The params
 * overloads pass the message and the argument array on unchanged.
 */
using UnityEngine;
using Model;
using System;


namespace Hotfix
{
    public static class Log
    {
        public static void Trace(string msg)
        {
            Model.Log.Trace(msg);
        }

        public static void Warning(string msg)
        {
            Model.Log.Warning(msg);
        }


        public static void Info(string msg)
        {
            Model.Log.Info(msg);
        }


        public static void Error(Exception e)
        {
            // ExceptionHelper.ToStr turns the exception into text before it is logged at error
            // level.
            Model.Log.Error(ExceptionHelper.ToStr(e));
        }

        public static void Error(string msg)
        {

            Model.Log.Error(msg);
        }

        public static void Debug(string msg)
        {
            Model.Log.Debug(msg);
        }


        public static void Debug(object msg)
        {
            // Logs the result of the object's ToString. A null msg throws NullReferenceException
            // here, before anything reaches Model.Log.
            Model.Log.Debug(msg.ToString());
        }

        public static void Trace(string message, params object[] args)
        {
            Model.Log.Trace(message, args);
        }

        public static void Warning(string message, params object[] args)
        {
            Model.Log.Warning(message, args);

        }

        public static void Info(string message, params object[] args)
        {
            Model.Log.Info(message, args);

        }

        public static void Debug(string message, params object[] args)
        {
            Model.Log.Debug(message, args);
        }

        public static void Error(string message, params object[] args)
        {
            Model.Log.Error(message, args);
        }

        public static void Fatal(string message, params object[] args)
        {
            Model.Log.Fatal(message, args);

        }

    }
}
