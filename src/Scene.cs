/*
 * Root entity of the hotfix layer, named in the editor.
 */
using Model;

namespace Hotfix
{
    public class Scene : Entity
    {
        public Scene()
        {
            if (Define.UnityEditor)
            {
                ViewGo.name = "Hotfix_Scene";
            }
        }
    }
}
