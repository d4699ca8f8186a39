/*
 * Carries one asset path string and nothing else.
 */
using UnityEngine;
using Model;

namespace Hotfix
{
    public class ResInfo
    {
        public string Path;
    }
}
