/*
 * Gathers the child particle systems, mesh renderers and skinned renderers, and changes their
 * material render queues using Queuevalue, either as an added offset or as an absolute value.
 * Start collects the components and applies particles and meshes. Rest reapplies all three groups,
 * and Update calls it each frame while update is set. SaveM and LoadM store and restore the
 * renderers' materials through a shared queue in a fixed order.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
    public class NGUIEffect : MonoBehaviour
    {
        /// <summary>
        /// Added to, or assigned as, the render queue depending on update; it defaults to 3001.
        /// </summary>
        public int Queuevalue;

        public ParticleSystem[] mypar;

        public MeshRenderer[] mesh;

        public SkinnedMeshRenderer[] skin;

        /// <summary>
        /// Counts captured in Start; the Change methods loop to these counts rather than to the
        /// array lengths.
        /// </summary>
        private int parcount;

        private int meshcount;

        private int skincount;

        /// <summary>
        /// Selects absolute assignment, and per-frame reapplication through Update, instead of a
        /// one-time added offset.
        /// </summary>
        public bool update;

        /// <summary>
        /// When set, the shared material assets are edited instead of per-renderer material
        /// instances.
        /// </summary>
        public bool EditorSkill;

        /// <summary>
        /// Queue of saved materials, filled by SaveM and drained by LoadM.
        /// </summary>
        public UnityScript.Lang.Array arr1;

        public float timescale;

        public NGUIEffect()
        {
            Queuevalue = 3001;
            arr1 = new UnityScript.Lang.Array();
        }

        public virtual void Start()
        {
            UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
            arr = (UnityScript.Lang.Array) GetComponentsInChildren(typeof (ParticleSystem));
            mypar = (ParticleSystem[]) arr.ToBuiltin(typeof (ParticleSystem));
            parcount = arr.length;
            arr = (UnityScript.Lang.Array) GetComponentsInChildren(typeof (MeshRenderer));
            mesh = (MeshRenderer[]) arr.ToBuiltin(typeof (MeshRenderer));
            meshcount = arr.length;
            arr = (UnityScript.Lang.Array) GetComponentsInChildren(typeof (SkinnedMeshRenderer));
            skin = (SkinnedMeshRenderer[]) arr.ToBuiltin(typeof (SkinnedMeshRenderer));
            skincount = arr.length;
            // Skinned renderers are collected here but only get a queue change through Rest or
            // ChangeSkin.
            ChangePar();
            ChangeMesh();
        }

        public virtual void Update()
        {
            if (update)
                Rest();
        }

        public virtual void OnGUI()
        {
        }

        public virtual void R()
        {
            // Scales the particles by timescale: lifetime is multiplied by it, while speed and
            // emission are divided by it. For example, timescale 2 gives d 0.5, so lifetime
            // doubles while speed and emission halve. Each call compounds on the current values.
            float d =  1/timescale;
            int i;
            if (mypar != null)
            {
                for(i=0;i<mypar.Length;i++)
                {
                    Debug.Log(mypar[i].duration);
                    mypar[i].startLifetime = mypar[i].startLifetime/d;
                    mypar[i].startSpeed =mypar[i].startSpeed * d;
                    mypar[i].emissionRate = mypar[i].emissionRate * d;
                }
            }
        }

        public virtual void Rest()
        {
            Rest(Queuevalue);
        }

        /// <summary>
        /// Sets Queuevalue before applying it, so the new value reaches the particles, meshes and
        /// skinned renderers.
        /// </summary>
        public virtual void Rest(int value)
        {
            Queuevalue = value;
            ChangePar();
            ChangeMesh();
            ChangeSkin();
        }

        public virtual void SetUpdate(bool @bool)
        {
            update = @bool;
        }

        /// <summary>
        /// In offset mode each call adds Queuevalue again; a queue of 3000 becomes 6001 after one
        /// call and 9002 after two. In update mode the assignment is idempotent, so repeating it
        /// each frame is harmless.
        /// </summary>
        public virtual void ChangePar()
        {
            if (mypar != null)
            {
                for (int i = 0; i < parcount; i++)
                    if (!EditorSkill)
                        if (!update)
                            mypar[i].renderer.material.renderQueue = mypar[i].renderer.material.renderQueue +
                                                                    Queuevalue;
                        else
                            mypar[i].renderer.material.renderQueue = Queuevalue;
                    else
                        if (!update)
                            mypar[i].renderer.sharedMaterial.renderQueue = mypar[i].renderer.sharedMaterial.renderQueue +
                                                                          Queuevalue;
                        else
                            mypar[i].renderer.sharedMaterial.renderQueue = Queuevalue;
            }
        }

        public virtual void ChangeMesh()
        {
            if (mesh != null)
            {
                for (int i = 0; i < meshcount; i++)
                    if (!EditorSkill)
                        if (!update)
                            mesh[i].renderer.material.renderQueue = mesh[i].renderer.material.renderQueue + Queuevalue;
                        else
                            mesh[i].renderer.material.renderQueue = Queuevalue;
                    else
                        if (!update)
                            mesh[i].renderer.sharedMaterial.renderQueue = mesh[i].renderer.sharedMaterial.renderQueue +
                                                                          Queuevalue;
                        else
                            mesh[i].renderer.sharedMaterial.renderQueue = Queuevalue;
            }
        }

        public virtual void ChangeSkin()
        {
            if (skin != null)
            {
                for (int i = 0; i < skincount; i++)
                    if (!EditorSkill)
                        if (!update)
                            skin[i].renderer.material.renderQueue = skin[i].renderer.material.renderQueue + Queuevalue;
                        else
                            skin[i].renderer.material.renderQueue = Queuevalue;
                    else
                        if (!update)
                            skin[i].renderer.sharedMaterial.renderQueue = skin[i].renderer.sharedMaterial.renderQueue +
                                                                          Queuevalue;
                        else
                            skin[i].renderer.sharedMaterial.renderQueue = Queuevalue;
            }
        }

        /// <summary>
        /// Stores the value only; nothing changes until Start, Rest or a Change method runs.
        /// </summary>
        public virtual void Ini(int value)
        {
            Queuevalue = value;
        }

        public virtual void ShowModel(bool @bool)
        {
            if (skin != null)
            {
                for (int i = 0; i < skincount; i++)
                    skin[i].enabled = @bool;
            }
        }

        /// <summary>
        /// Pushes materials in the order particles, meshes, skinned renderers; LoadM pops them in
        /// that same order, so the arrays must keep the same lengths between the two calls.
        /// </summary>
        public virtual void SaveM()
        {
            int i;
            if (mypar != null)
            {
                for (i = 0; i < mypar.Length; i++)
                    arr1.push(mypar[i].renderer.material);
            }
            if (mesh != null)
            {
                for (i = 0; i < mesh.Length; i++)
                    arr1.push(mesh[i].renderer.material);
            }
            if (skin != null)
            {
                for (i = 0; i < skin.Length; i++)
                    arr1.push(skin[i].renderer.material);
            }
        }

        /// <summary>
        /// Each assignment removes the front entry, so a second LoadM without a new SaveM has
        /// nothing left to read.
        /// </summary>
        public virtual void LoadM()
        {
            int i;
            if (mypar != null)
            {
                for (i = 0; i < mypar.Length; i++)
                {
                    mypar[i].renderer.material = (Material) arr1[0];
                    arr1.Shift();
                }
            }
            if (mesh != null)
            {
                for (i = 0; i < mesh.Length; i++)
                {
                    mesh[i].renderer.material = (Material) arr1[0];
                    arr1.Shift();
                }
            }
            if (skin != null)
            {
                for (i = 0; i < skin.Length; i++)
                {
                    skin[i].renderer.material = (Material) arr1[0];
                    arr1.Shift();
                }
            }
        }
    }
