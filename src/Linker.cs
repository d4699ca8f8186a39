/*
 * Calls every LocalStorage entry point once with throwaway arguments, then does the same for
 * XTask. Get and Set run for each listed type, from primitives and Unity structs to arrays and
 * List<T>, and TaskAsync is awaited for each listed type argument. Every storage call uses the key
 * "a", and every return value is dropped. InitLocalStorage drives Inject, and InitModel starts
 * VoidAsync, which awaits TaskAsync once per type in sequence.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using ILRuntime.Runtime.Intepreter;
using UnityEngine;

using Model;
using Log = Hotfix.Log;


namespace Hotfix
{
    public class Linker
    {
        public void InitLocalStorage()
        {
            // Each LocalStorage call is made with both values of its bool argument, here and in
            // Inject.
            LocalStorage.Del("a", false);
            LocalStorage.Del("a", true);
            LocalStorage.Has("a", false);
            LocalStorage.Has("a", true);

            LocalStorage.Save();
            LocalStorage.SetId("a");
            LocalStorage.ClearId();

            Inject<string>("1");
            Inject<int>(1);
            Inject<uint>(1);
            Inject<bool>(true);
            Inject<float>(1);
            Inject<long>(1);
            Inject<double>(1);
            Inject<Rect>(new Rect());
            Inject<Vector2>(Vector2.zero);
            Inject<Vector3>(Vector3.zero);
            Inject<Quaternion>(Quaternion.identity);
            Inject<Color32>(new Color32());

            // Element types come in pairs, so the array form and the List<T> form of bool, int,
            // float and string are both passed.
            Inject<byte[]>(new byte[10]);
            Inject<bool[]>(new bool[] { true, false });
            List<bool> list1 = new List<bool>();
            list1.Add(true);
            list1.Add(false);
            Inject<List<bool>>(list1);
            Inject<int[]>(new int[] { 1, 2 });
            List<int> list2 = new List<int>();
            list2.Add(1);
            list2.Add(2);
            Inject<List<int>>(list2);
            Inject<float[]>(new float[] { 1f, 2f });
            List<float> list3 = new List<float>();
            list3.Add(1f);
            list3.Add(2f);
            Inject<List<float>>(list3);
            Inject<string[]>(new string[] { "a", "b" });
            List<string> list4 = new List<string>();
            list4.Add("a");
            list4.Add("b");
            Inject<List<string>>(list4);
        }

        /// <summary>
        /// Runs Get and Set for T under key "a" with both flag values, and discards what Get
        /// returns.
        /// </summary>
        private void Inject<T>(T v)
        {
            LocalStorage.Get<T>("a", false);
            LocalStorage.Get<T>("a", true);
            LocalStorage.Set<T>("a", v, false);
            LocalStorage.Set<T>("a", v, true);
        }

        public void InitModel()
        {
            // InitModel does not await VoidAsync and does not wait on its result.
            VoidAsync().Coroutine();
        }


        public async XVoid VoidAsync()
        {
            await XTask.CompletedTask;
            await TaskAsync<bool>();
            await TaskAsync<int>();
            await TaskAsync<long>();
            await TaskAsync<string>();
            await TaskAsync<float>();
            await TaskAsync<object>();
            await TaskAsync<Vector2>();
            await TaskAsync<Vector3>();
            await TaskAsync<Quaternion>();
            await TaskAsync<AssetBundle>();
            await TaskAsync<Texture2D>();
            await TaskAsync<ILTypeInstance>();
        }

        public async XTask<T> TaskAsync<T>()
        {
            try
            {
                await XTask.CompletedTask;
                // Always yields default(T). That is null for reference types such as string,
                // AssetBundle and ILTypeInstance, and zero or false for value types; a Quaternion
                // comes back as (0,0,0,0), not identity.
                return default(T);
            }
            catch (Exception e)
            {
                // An exception from the awaited task is logged and default(T) is still returned,
                // so the caller never sees it thrown.
                Log.Error(e);
                return default(T);
            }
        }
    }
}
