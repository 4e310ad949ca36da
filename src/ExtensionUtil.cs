/*
 * MonoBehaviour singleton that pulls one transform onto another with per-frame steps that keep
 * growing. GetInstance adds the component to the scene object named UIRoot on first use, so that
 * object must exist by then, and the coroutines run on it. AdsorbMove starts StartAdsorbMove,
 * which each frame steps toward the target's current position, so a moving target is followed.
 * When the target is within one step, the coroutine snaps onto it and calls OnComplete.
 */
using UnityEngine;
using System.Collections;

public class ExtensionUtil : MonoBehaviour {
    private static ExtensionUtil Instance;
    private ExtensionUtil() { }
    public static ExtensionUtil GetInstance()
    {
        if (Instance == null)
        {
            Instance = GameObject.Find("UIRoot").AddComponent<ExtensionUtil>();
        }
        return Instance;
    }

    #region 吸附移动
    /// <summary>
    /// 吸附移动
    /// </summary>
    /// <param name="transform">移动的对象</param>
    /// <param name="target">目标</param>
    /// <param name="initStepLength">初速度</param>
    /// <param name="stepLengthMax">最大速度</param>
    /// <param name="OnComplete">移动完成后回调函数</param>
    public void AdsorbMove(Transform transform, Transform target, float initStepLength=0.01f, float stepLengthMax = 1f, System.Action OnComplete = null)
    {
        StartCoroutine(StartAdsorbMove(transform, target, initStepLength, stepLengthMax, OnComplete));
    }

    IEnumerator StartAdsorbMove(Transform transform, Transform target, float initStepLength, float stepLengthMax, System.Action OnComplete)
    {
        bool isMoving = true;
        while (isMoving)
        {
            Vector3 vec = target.position - transform.position;
            // Stops when the next step would overshoot the target, or the object already sits on it.
            if (Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y + vec.z * vec.z) < initStepLength)
            {
                transform.position = target.position;
                isMoving = false;
                if (OnComplete != null) { OnComplete(); }
                
            }
            else
            {

                  transform.position = transform.position + new Vector3(vec.x * initStepLength / Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y + vec.z * vec.z), vec.y * initStepLength / Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y + vec.z * vec.z), vec.z * initStepLength / Mathf.Sqrt(vec.x * vec.x + vec.y * vec.y + vec.z * vec.z));
                  // Each step grows by a factor of (1 + step) and is capped at stepLengthMax: 0.01
                  // becomes 0.0101, then about 0.0102, while 0.5 becomes 0.75. Steps are per frame
                  // and are not scaled by deltaTime.
                  initStepLength *= (1 + initStepLength);
                  if (initStepLength > stepLengthMax) { initStepLength = stepLengthMax; }
            }

            yield return null;
        }

    }
    #endregion
}
