/*
 * Pools particle systems keyed by block position, with one stored list and one in-use dictionary
 * per particle type. The public Create only enqueues a request while holding a lock on the queue.
 * Update drains that queue under the same lock, so instantiation and activation happen inside
 * Update. Before draining, Update recycles every in-use particle horizontally farther from the
 * player than recycleRadius. Recycle stops, clears and deactivates a particle and moves it back to
 * the stored list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleController : MonoInstance<ParticleController> {
    private class ParticleCreateRequest
    {
        public ParticleType type;
        public Vector3i posKey;
        public Vector3 pos;
        
        public ParticleCreateRequest(ParticleType type, Vector3i posKey, Vector3 pos)
        {
            this.type = type;
            this.posKey = posKey;
            this.pos = pos;
        }
    }
    
    /// <summary>
    /// Sizes both per-type arrays, so each (int)ParticleType value must be below it, and prefabList
    /// is indexed the same way.
    /// </summary>
    public const int ParticleCount = 2;

    public GameObject[] prefabList;

    private Queue<ParticleCreateRequest> createRequest;
    /// <summary>
    /// Default radius of 64; ResetRecycleDistance replaces it.
    /// </summary>
    private int recycleRadius = 64;
    /// <summary>
    /// Keys are collected here first because removing entries from a Dictionary while enumerating
    /// it invalidates the enumerator.
    /// </summary>
    private List<Vector3i> particlesToRemove;
    private List<ParticleSystem>[] storedParticleTable = new List<ParticleSystem>[ParticleCount];
    private Dictionary<Vector3i, ParticleSystem>[] usingParticleDictionary =
        new Dictionary<Vector3i, ParticleSystem>[ParticleCount];

    private void Awake() {
        // Base initialisation runs first, then one empty list and one empty dictionary are made
        // per type.
        base.Awake();
        for (int i = 0; i < storedParticleTable.Length; ++i) {
            storedParticleTable[i] = new List<ParticleSystem>();
            usingParticleDictionary[i] = new Dictionary<Vector3i, ParticleSystem>();
        }

        createRequest = new Queue<ParticleCreateRequest>();
        particlesToRemove = new List<Vector3i>();
    }

    private void Create(ParticleCreateRequest request)
    {
        ParticleType type = request.type;
        Vector3i posKey = request.posKey;
        Vector3 pos = request.pos;
        
        int index = (int)type;
        List<ParticleSystem> storedParticleList = storedParticleTable[index];
        Dictionary<Vector3i, ParticleSystem> usingParticleDict = usingParticleDictionary[index];

        ParticleSystem particle = null;
        // A position that already holds a particle of this type is ignored, so duplicate requests
        // create nothing.
        if (!usingParticleDict.ContainsKey(posKey)) {
            if (storedParticleList.Count > 0) {

                // A pooled instance is reused when available; otherwise the prefab is instantiated
                // under this controller.
                particle = storedParticleList[0];
                storedParticleList.RemoveAt(0);
            } else {
                GameObject go = Instantiate(prefabList[index]) as GameObject;
                go.transform.parent = transform;
                particle = go.transform.particleSystem;
            }
            
            particle.transform.position = pos;
            particle.gameObject.SetActiveRecursively(true);
            particle.Play();
            usingParticleDict.Add(posKey, particle);
        }
    }

    public void Create(ParticleType type, Vector3i posKey, Vector3 pos) {
        lock (createRequest) {
            createRequest.Enqueue(new ParticleCreateRequest(type, posKey, pos));
        }
    }

    private float DistanceFromPlayer(Vector3i pos, Vector3 playerPos) {
        // The key is shifted by the world's centerAxis before comparing. Distance is the larger of
        // the x and z gaps, ignoring y; gaps of 10 and 70 give 70, beyond the default 64.
        pos -= MonoInstance<World>.instance.centerAxis;
        return Mathf.Max(Mathf.Abs(pos.x - playerPos.x), Mathf.Abs(pos.z - playerPos.z));
    }

    public void Recycle(ParticleType type, Vector3i posKey) {
        int index = (int)type;
        List<ParticleSystem> storedParticleList = storedParticleTable[index];
        Dictionary<Vector3i, ParticleSystem> usingParticleDict = usingParticleDictionary[index];
        // Unknown keys are ignored, so recycling the same key twice does nothing.
        if (usingParticleDict.ContainsKey(posKey)) {
            ParticleSystem particle = usingParticleDict[posKey];
            usingParticleDict.Remove(posKey);
            storedParticleList.Add(particle);
            
            particle.Stop();
            particle.Clear();
            particle.gameObject.SetActiveRecursively(false);
        }
    }

    public void RecycleAllUnused() {
        for (int i = 0; i < storedParticleTable.Length; ++i) {
            // Every in-use key of each type is collected and recycled, which empties all
            // dictionaries.
            Dictionary<Vector3i, ParticleSystem>.Enumerator posToParticleEnumerator =
                    usingParticleDictionary[i].GetEnumerator();
            while (posToParticleEnumerator.MoveNext()) {
                KeyValuePair<Vector3i, ParticleSystem> posToParticle = posToParticleEnumerator.Current;
                particlesToRemove.Add(posToParticle.Key);
            }
            for (int j = 0; j < particlesToRemove.Count; ++j) {
                Recycle((ParticleType) i, particlesToRemove[j]);
            }

            particlesToRemove.Clear();
        }
    }

    public void ResetRecycleDistance(int width) {
        // Integer division applies; for example, width 5 with ChunkWidth 16 gives (2 + 2) × 16 =
        // 64.
        recycleRadius = (width / 2 + 2) * Block.ChunkWidth;
    }

    private void Update() {
        Vector3 playerPos = MonoInstance<World>.instance.player.pos;
        for (int i = 0; i < storedParticleTable.Length; ++i) {
            Dictionary<Vector3i, ParticleSystem>.Enumerator posToParticleEnumerator =
                usingParticleDictionary[i].GetEnumerator();
            while (posToParticleEnumerator.MoveNext()) {
                KeyValuePair<Vector3i, ParticleSystem> posToParticle = posToParticleEnumerator.Current;
                if (DistanceFromPlayer(posToParticle.Key, playerPos) > recycleRadius) {
                    particlesToRemove.Add(posToParticle.Key);
                }
            }
            
            for (int j = 0; j < particlesToRemove.Count; ++j) {
                Recycle((ParticleType)i, particlesToRemove[j]);
            }
            particlesToRemove.Clear();
        }

        // New requests are created after the distance pass, so they are only checked for recycling
        // on the next frame.
        lock(createRequest)
        {
            while(createRequest.Count > 0)
            {
                Create(createRequest.Dequeue());
            }
        }
    }
}
