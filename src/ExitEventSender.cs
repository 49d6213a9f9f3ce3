/*
 * On application quit, logs the cartridge's remaining bullet count as the value of an
 * "exitBulletNum" event.
 */
using Tan.Pattern;
using Tan.Third;
using UnityEngine;
using Zenject;

public class ExitEventSender : MonoBehaviour
{
    [Inject]
    private Cartridge cartridge;

    private void OnApplicationQuit()
    {
        Singleton<FacebookManager>.Instance.LogEvent("exitBulletNum", (int)cartridge.BulletNum);
    }
}
