/*
 * Keeps one entry per path, holding the single loaded asset, the atlas sprites, or both, under one
 * reference count. The load methods reuse a cached entry or load through Resources, and each
 * increments the count. UnloadRes decrements it; at zero it removes the entry and unloads what can
 * be unloaded one object at a time. A missing asset throws rather than returning null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Model
{
    /// <summary>
    /// Loads assets by path through Resources and counts the references: each load is paired
    /// with an UnloadRes of the same path, and the asset is released when the count drops to 0.
    /// </summary>
    public class ResourceComponent
    {
        private class Res
        {
            public Object Asset;
            public Object[] Assets;
            /// <summary>
            /// Shared by Asset and Assets: loading a single asset and an atlas at one path gives a
            /// count of 2, and both need an UnloadRes before anything is released.
            /// </summary>
            public int RefCount;
        }

        private readonly Dictionary<string, Res> loaded = new Dictionary<string, Res>();

        public Object LoadResAtPath(string path)
        {
            return Load(path, typeof(Object));
        }

        public T LoadResAtPath<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public XTask<Object> LoadResAtPathAsync(string path)
        {
            var task = new XTask<Object>();
            try
            {
                // Loads synchronously: the task returned is already completed, or already faulted
                // if the asset is missing, so an await on it resumes at once.
                task.SetResult(LoadResAtPath(path));
            }
            catch (Exception e)
            {
                task.SetException(e);
            }

            return task;
        }

        /// <summary>
        /// All the sprites of an atlas texture.
        /// </summary>
        public Object[] LoadResAtlas(string path)
        {
            // An entry is reused here only if its sprites are already loaded; an entry holding
            // just a single asset falls through and gains Assets.
            if (loaded.TryGetValue(path, out var res) && res.Assets != null)
            {
                res.RefCount++;
                return res.Assets;
            }

            Object[] sprites = Resources.LoadAll<Sprite>(path);
            if (sprites == null || sprites.Length == 0)
            {
                throw new Exception($"atlas not found: {path}");
            }

            // Reuses the entry of a single asset already loaded at this path, so both share one
            // count.
            if (res == null)
            {
                res = new Res();
                loaded.Add(path, res);
            }

            res.Assets = sprites;
            res.RefCount++;
            return sprites;
        }

        public void UnloadRes(string path)
        {
            if (path == null || !loaded.TryGetValue(path, out var res))
            {
                return;
            }

            // An extra UnloadRes is harmless: the call that drops the count from 1 to 0 removes
            // the entry, and later calls find no entry and return.
            if (--res.RefCount > 0)
            {
                return;
            }

            loaded.Remove(path);
            // Prefabs (GameObjects) cannot be unloaded one by one; dropping the reference is enough.
            if (res.Asset != null && !(res.Asset is GameObject) && !(res.Asset is Component))
            {
                Resources.UnloadAsset(res.Asset);
            }

            if (res.Assets != null)
            {
                foreach (var asset in res.Assets)
                {
                    Resources.UnloadAsset(asset);
                }
            }
        }

        private Object Load(string path, Type type)
        {
            // A cached asset is reused only if it matches the requested type; otherwise the newly
            // loaded object replaces Asset, and the count still grows by one.
            if (loaded.TryGetValue(path, out var res) && res.Asset != null && type.IsInstanceOfType(res.Asset))
            {
                res.RefCount++;
                return res.Asset;
            }

            Object asset = Resources.Load(path, type);
            if (asset == null)
            {
                throw new Exception($"asset not found: {path}");
            }

            if (res == null)
            {
                res = new Res();
                loaded.Add(path, res);
            }

            res.Asset = asset;
            res.RefCount++;
            return asset;
        }
    }
}
