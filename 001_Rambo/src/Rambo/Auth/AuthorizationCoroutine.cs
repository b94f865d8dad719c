/*
 * Runs one automatic auth attempt after a short delay. Create makes a temporary GameObject
 * carrying this component, and the component's coroutine waits 0.1 s, calls Auth with autoAuth
 * true, and then destroys that object. Each Create call makes its own object.
 */
namespace Rambo.Auth
{
    using System.Collections;
    using Elravan.Auth;
    using UnityEngine;

    public class AuthorizationCoroutine : MonoBehaviour
    {
        public AuthorizationCoroutine()
        {
        }

        public static void Create(IAuthManager authManager)
        {
            var coroutineObject = new GameObject("AuthorizationCoroutine");
            var newCoroutine = coroutineObject.AddComponent<AuthorizationCoroutine>();

            newCoroutine.StartAuthCoroutine(authManager);
        }

        private void StartAuthCoroutine(IAuthManager authManager)
        {
            StartCoroutine(Auth(authManager));
        }

        private IEnumerator Auth(IAuthManager authManager)
        {
            yield return new WaitForSeconds(0.1f);
            authManager.Auth(autoAuth: true);
            Destroy(gameObject);
        }
    }
}
