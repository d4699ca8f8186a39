/*
 * Entity for the login stage; awaking it attaches the LoginUI component.
 */
using Model;

namespace Hotfix
{
    public class Login : Entity
    {
        public void Awake()
        {
            AddComponent<LoginUI>();
        }
    }
}
