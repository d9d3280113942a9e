// Stand-in for UNET, Unity's old high-level networking (UnityEngine.Networking): there is no network and
// no game server. A host runs on this machine only: StartHost loads the online scene over the current one
// (Additive) and spawns the local player's copy of playerPrefab; SpawnRemote adds a copy that stands for
// another player's truck; StopHost drops the copies and the online scene.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
    public class NetworkWriter { }
    public class NetworkReader { }

    public class NetworkBehaviour : MonoBehaviour
    {
        [SerializeField, HideInInspector] bool localPlayer;
        public bool isLocalPlayer { get { return localPlayer; } internal set { localPlayer = value; } }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        /// <summary>Build index of the scene StartHost loads (UNET names it by path; scenes here are build indexes).</summary>
        public int onlineSceneIndex;
        /// <summary>Kept inactive; each spawn is an activated copy.</summary>
        public GameObject playerPrefab;
        readonly List<GameObject> players = new List<GameObject>();

        void Awake()
        {
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public void StartHost() { StartCoroutine(Host()); }

        IEnumerator Host()
        {
            yield return SceneManager.LoadSceneAsync(onlineSceneIndex, LoadSceneMode.Additive);
            Spawn(true);
        }

        public void StopHost()
        {
            foreach (var player in players) Destroy(player);
            players.Clear();
            SceneManager.UnloadSceneAsync(onlineSceneIndex);
        }

        public GameObject SpawnRemote() { return Spawn(false); }

        GameObject Spawn(bool local)
        {
            var player = Instantiate(playerPrefab);
            players.Add(player);
            foreach (var b in player.GetComponentsInChildren<NetworkBehaviour>(true)) b.isLocalPlayer = local;
            player.SetActive(true);
            return player;
        }
    }
}
