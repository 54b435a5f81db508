/*
 * Creates the PlayReal network backend once, in Awake, from the component's NetworkParameters.
 * GetNetworkBackend hands it out, and analytics headers read it there.
 */
using UnityEngine;
using RentaBex.Common.Plugin.Domain.Data;

public class PlayRealNetworkManager : Singleton<PlayRealNetworkManager>
{
    [SerializeField] private NetworkParameters networkParameters;
    private PlayRealNetworkBackend backend;

    [SerializeField] private RentaBex.Common.Plugin.Utils.AsmoLogger.Severity releaseLogLevel = RentaBex.Common.Plugin.Utils.AsmoLogger.Severity.Warning;

    [SerializeField] private RentaBex.Common.Plugin.Utils.AsmoLogger.Severity debugLogLevel = RentaBex.Common.Plugin.Utils.AsmoLogger.Severity.Log;

    public override void Awake() {
        base.Awake();

        backend = new PlayRealNetworkBackend(networkParameters);
        // Debug builds use debugLogLevel (Log by default); release builds use releaseLogLevel
        // (Warning by default).
        backend.LogLevel = Debug.isDebugBuild ? debugLogLevel : releaseLogLevel;
    }

    public INetworkBackend GetNetworkBackend() {
        return backend;
    }
}
