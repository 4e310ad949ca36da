/*
 * Keeps a damage-box effect's particles drawn relative to the character that was hit. Init records
 * every child ParticleSystemRenderer, its starting sorting order and the lowest of those orders.
 * Awake starts a coroutine that subscribes to the damage box's DamageEvent one frame later, so
 * Init must have set the damage box by then. On each damage event the renderers move to the
 * "Monster" layer just above the sender's skeleton and keep their spacing. Two listed effect paths
 * are instead pushed repeatedly to the "BackGround" layer at order 0.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;

public class DamageBoxEffect : MonoBehaviour {

    private ParticleSystemRenderer[] particleSystemRenderer;
    private int[] particleSystemRendererInitSortingOrder;
    private int minSortingOrder;
    private DamageBox_Warrior damagebox;

    private void Awake(){
        StartCoroutine(Awaked());

    }
    /// <summary>
    /// Waiting one frame lets Init assign damagebox before the handler is attached.
    /// </summary>
    private IEnumerator Awaked(){
        yield return null;
        damagebox.DamageEvent += ChangeEffectSortingLayerName;

    }

    public void Init(DamageBox_Warrior damagebox, GameObject effectObject){
       
        this.damagebox = damagebox;

        if (effectObject != null){
            // The starting orders are stored by index so each renderer can be matched to its own
            // offset later.
            particleSystemRenderer = effectObject.GetComponentsInChildren<ParticleSystemRenderer>();
            particleSystemRendererInitSortingOrder = new int[particleSystemRenderer.Length];
            var count = 0;
            foreach (var item in particleSystemRenderer){
                particleSystemRendererInitSortingOrder[count++] = item.sortingOrder;
            }
            count = 0;
            // If no renderers are found, the loop never runs and the minimum stays at
            // int.MaxValue.
            minSortingOrder = int.MaxValue;
            for (int i = 0; i < particleSystemRendererInitSortingOrder.Length; i++)
            {
                if (particleSystemRendererInitSortingOrder[i] < minSortingOrder)
                {
                    minSortingOrder = particleSystemRendererInitSortingOrder[i];
                }
            }
        }
    }

    private void ChangeEffectSortingLayerName(object sender, DamageInfoEventArgs args)
    {
        // Stops any earlier background loop so it cannot overwrite the orders set by this event.
        if (IsInvoking("ForceSetSortingLayer"))
        {
            CancelInvoke("ForceSetSortingLayer");
        }

        if (!damagebox.DamageBoxData.effectResourcePath.Equals("BZ11611") && !damagebox.DamageBoxData.effectResourcePath.Equals("BZ10911"))
        {
            if (particleSystemRenderer != null)
            {
                for (int i = 0; i < particleSystemRenderer.Length; i++)
                {
                    if (particleSystemRenderer[i] != null)
                    {
                        particleSystemRenderer[i].sortingLayerName = "Monster";
                        // The sender is cast to Character. Example: skeleton order 10 and starting
                        // orders 3 and 5 (min 3) give 11 and 13.
                        particleSystemRenderer[i].sortingOrder = (sender as Character).SkeletonController.SortingOrder + 1 + (particleSystemRendererInitSortingOrder[i] - minSortingOrder);
                    }
                }
            }
        }
        else
        {
            // The first call runs after one frame's delta and then every five frames' worth, until
            // the next damage event cancels it.
            this.InvokeRepeating("ForceSetSortingLayer", Time.deltaTime, Time.deltaTime * 5);
        }
    }
    private void ForceSetSortingLayer()
    {
        if (particleSystemRenderer == null)
        {
            return;
        }
        for (int i = 0; i < particleSystemRenderer.Length; i++)
        {
            particleSystemRenderer[i].sortingLayerName = "BackGround";
            particleSystemRenderer[i].sortingOrder = 0;
        }
    }
}
