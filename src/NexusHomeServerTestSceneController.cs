/*
 * Test buttons for the home server: one requests lookup info, the other sends a guest login action
 * that identifies the device by its unique identifier.
 */
using UnityEngine;

public class NexusHomeServerTestSceneController : NexusMonoBehaviour {
    [SerializeField]
    string appVersion;


    public void OnLookupServerButtonClick()
    {
        // Only an Ok result is singled out; any other result is passed over.
        NexusHomeServer.Instance.RequestLookupInfo((result =>
            {
                if(result == NexusWebResult.Ok)
                {
                    
                }
            }));
    }

    public void OnLoginButtonClick()
    {
        // Sends the login action with a Login request packet built from the mobile country code,
        // the PC OS type and the guest platform type; the device's unique identifier goes in the
        // guest login info.
        NexusHomeServer.Instance.RequestAction<NexusReqPacket.Login, NexusResPacket.Login>(
            "login",
            new NexusReqPacket.Login
            {
                mcc = NexusNative.GetMcc(),
                os_type = CommonType.OS_TYPE.pc,
                platform_type = CommonType.PLATFORM_TYPE.guest,
                guest_login_info = new NexusInfo.GuestLoginInfo
                {
                    device_id = SystemInfo.deviceUniqueIdentifier
                },
            },
            true,
            (response, result) =>
                {
                    // The response packet is not read here; only the result is checked.
                    if(result == NexusWebResult.Ok)
                    {
                        
                    }
                });
    }

}
