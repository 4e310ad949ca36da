/*
 * Static extension helpers for Unity transforms, game objects, vectors, strings, arrays and UI
 * text, plus reflection access to non-public instance members. Most helpers work only on what is
 * passed in. GetNodePath is the exception: it builds its result in the static nodePath field
 * across recursive calls and clears it at the root. Vector helpers return new values and leave
 * their input alone, while the transform, text and button helpers change scene objects in place.
 * Array Add and Remove return an array instead of changing the one passed in, and errors are
 * logged through Debugx via the Debug alias.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;
using Debug = ZendaRa.Debugx;

public static class ExtensionMethods
{


    /// <summary>
    /// World resets world position and rotation, and Self resets the local ones. Scale is set
    /// through localScale in both cases, because Unity's world scale (lossyScale) is read-only.
    /// </summary>
    public static void ResetTransform(this Transform trans,Space space)
    {
        if (space == Space.World)
        {
            trans.position = Vector3.zero;
            trans.rotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }

        if (space == Space.Self)
        {
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }


    }

      
    /*根据名称深度搜索下面的子节点*/
    public static Transform FindDeepChild(this Transform trans, string childName)
    {
        Transform resultTrans = null;
        // Find takes a slash path relative to trans, so a direct child or path match wins before
        // any search. Otherwise the method recurses depth-first in child order and returns the
        // first hit, or null if nothing matches.
        resultTrans = trans.Find(childName);
        if (resultTrans == null)
        {
            foreach (Transform child in trans)
            {
                resultTrans = FindDeepChild(child, childName);

                if (resultTrans != null)
                    return resultTrans;
            }
        }
        return resultTrans;
    }

    /// <summary>
    /// Looks only at the one transform that path reaches through Find; it does not search all
    /// descendants. Returns default(T), which is null for reference types, when the path does not
    /// resolve, and GetComponent may also return null if that object lacks T.
    /// </summary>
    public static T findComponentInChildren<T>(this Transform transform, string path)
    {
        Transform targetTransform = transform.Find(path);
        if (targetTransform != null)
        {
            return targetTransform.GetComponent<T>();
        }

        return default(T);

    }


    /// <summary>
    /// A linear scan of the parent's children, so the result equals the sibling index. When the
    /// transform has no parent, it logs an error and returns -1.
    /// </summary>
    public static int GetIndexInParent(this Transform me)//获得当前物体再已经物体内位置
    {
        Transform parent = me.parent;
        if (parent != null)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i) == me)
                {
                    return i;
                }
            }
        }
        Debug.LogError("找不到指定的Transform");
        return -1;
    }
    /// <summary>
    /// Removes as many trailing characters as butt has, without comparing them to butt: ("abcdef",
    /// "xy") gives "abcd". Returns an empty string when ordStr is shorter than butt, and ordStr
    /// itself when butt is empty.
    /// </summary>
    public static string RemoveAStringAtButt(this string ordStr, string butt)
    {
        if (ordStr.Length < butt.Length)
        {
            return string.Empty;
        }
        if (butt.Length == 0)
        {
            return ordStr;
        }
        int ordLenth = ordStr.Length;
        int butLenth = butt.Length;
        System.Text.StringBuilder sb = new StringBuilder(ordStr);
        sb.Remove(ordLenth - butLenth, butLenth);
        return sb.ToString();
    }


    /// <summary>
    /// Counts the siblings after me in hierarchy order. With five children and me at index 1, the
    /// result is 5 - 1 - 1 = 3, and the last child gives 0. The parent is dereferenced directly, so
    /// me must have one.
    /// </summary>
    public static int GetMyBrotherCountBelowMe(this Transform me)
    {
        Transform parent = me.parent;
        int count = 0;
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i) == me)
            {
                count = i;
                break;
            }
        }

        return parent.childCount - 1 - count;

    }

    /// <summary>
    /// 判断改物体是否有制定的组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="trans"></param>
    /// <returns></returns>
    public static bool HasComponent<T>(this Transform trans)
    {
        // GetComponents(Type) also returns components that derive from or implement T, so any such
        // component makes this true.
        return trans.GetComponents(typeof(T)).Length == 0 ? false : true;
    }

    /// <summary>
    /// Returns null for a root object.
    /// </summary>
    public static Transform GetParent(this GameObject gameObject)
    {
        return gameObject.transform.parent;
    }

    /// <summary>
    /// Walks up the ancestors one level at a time, comparing exact names. Returns true at the first
    /// ancestor whose name matches and false after passing the root; the transform's own name is
    /// never checked.
    /// </summary>
    public static bool HasParent(this Transform child, string ParentName)
    {
        if (child.parent == null)
        {
            return false;
        }
        if (child.parent.name.Equals(ParentName))
        {
            return true;
        }

        return HasParent(child.parent, ParentName);
    }

    /// <summary>
    /// Accumulator shared by the recursive GetNodePath calls; it is reset to empty when the
    /// recursion reaches the root.
    /// </summary>
    private static string nodePath = string.Empty;
    /// <summary>
    /// 获取物体当前所在节点路径
    /// </summary>
    /// <param name="trans"></param>
    /// <returns></returns>
    public static string GetNodePath(this Transform trans)
    {
        // Each step prepends the current name. Called on B under Root/A, the field goes "B", then
        // "A/B", then "Root/A/B".
        if (nodePath==string.Empty)
        {
            nodePath = trans.name;
        }else    
        {
            nodePath = trans.name + "/" + nodePath;
        }
  

        if (trans.parent != null)
        {
            return GetNodePath(trans.parent);
        }
        else
        {
            // The result is copied before the static field is cleared, so the next call starts
            // from empty.
            string path = nodePath;
            nodePath = string.Empty;
            return path;
        }
 
    }


    /// <summary>
    /// Same ancestor walk as the Transform overload, moving up through GetParentGameObject; the
    /// object's own name is not checked.
    /// </summary>
    public static bool HasParent(this GameObject child, string ParentName)
    {
        if (GetParent(child) == null)
        {
            return false;
        }
        if (GetParent(child).name.Equals(ParentName))
        {
            return true;
        }

        return HasParent(GetParentGameObject(child), ParentName);
    }

    /// <summary>
    /// Compares the tag of each ancestor, nearest first; the object's own tag is not checked.
    /// </summary>
    public static bool HasParentWithTag(this GameObject child, string Tag)
    {
        if (GetParent(child) == null)
        {
            return false;
        }
        if (GetParent(child).tag.Equals(Tag))
        {
            return true;
        }

        return HasParentWithTag(GetParentGameObject(child), Tag);
    }

    /// <summary>
    /// Dereferences parent directly, so callers check GetParent first, as the HasParent and
    /// HasParentWithTag overloads do.
    /// </summary>
    public static GameObject GetParentGameObject(this GameObject gameObject)
    {
        return gameObject.transform.parent.gameObject;
    }

    /// <summary>
    /// 判断改物体是否有制定的组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="gameObject"></param>
    /// <returns></returns>
    public static bool HasComponent<T>(this GameObject gameObject)
    {
        return gameObject.GetComponents(typeof(T)).Length == 0 ? false : true;
    }


    /// <summary>
    /// Returns the existing T if there is one and adds it otherwise, so repeated calls do not add a
    /// second T.
    /// </summary>
    public static T AddSingleComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();

        if (component != null)
        {
            return component;
        }
        else
        {
            return gameObject.AddComponent<T>();
        }
    }

    /// <summary>
    /// Drops z.
    /// </summary>
    public static Vector2 ToVector2(this Vector3 vector3)
    {
        return new Vector2(vector3.x, vector3.y);
    }

    /// <summary>
    /// z is set to 0.
    /// </summary>
    public static Vector3 ToVector3(this Vector2 vector2)
    {
        return new Vector3(vector2.x,vector2.y,0);
    }

    public static Vector3 ResetZ(this Vector3 vector3)
    {
        // Returns a copy with z cleared, keeping x and y.
        return new Vector3(vector3.x,vector3.y,0);
    }

    /// <summary>
    /// Only the chosen component is made non-negative. An Axis value other than X, Y or Z logs an
    /// error and returns the input unchanged, and the helpers below handle their default case the
    /// same way.
    /// </summary>
    public static Vector3 Abs(this Vector3 vector3, Axis axis)
    {
        switch (axis)
        {
            case Axis.X:
                return new Vector3(Mathf.Abs(vector3.x), vector3.y, vector3.z);
            case Axis.Y:
                return new Vector3(vector3.x, Mathf.Abs(vector3.y), vector3.z);
            case Axis.Z:
                return new Vector3(vector3.x, vector3.y,Mathf.Abs(vector3.z));
            default:
                Debug.LogError("Axis输入非法");
                return vector3;
        }
    }

    /// <summary>
    /// Replaces the chosen component with value and keeps the other two.
    /// </summary>
    public static Vector3 ModifyAxis(this Vector3 vector3, Axis axis, float value)
    {
        switch (axis)
        {
            case Axis.X:
                return new Vector3(value, vector3.y, vector3.z);
            case Axis.Y:
                return new Vector3(vector3.x, value, vector3.z);
            case Axis.Z:
                return new Vector3(vector3.x, vector3.y, value);
            default:
                Debug.LogError("Axis输入非法");
                return vector3;
        }
    }


    /// <summary>
    /// Adds AddValue to the chosen component only.
    /// </summary>
    public static Vector3 AddValueOnAxis(this Vector3 vector3, Axis axis, float AddValue)
    {
        switch (axis)
        {
            case Axis.X:
                return new Vector3(vector3.x + AddValue, vector3.y, vector3.z);
            case Axis.Y:
                return new Vector3(vector3.x, vector3.y + AddValue, vector3.z);
            case Axis.Z:
                return new Vector3(vector3.x, vector3.y, vector3.z + AddValue);
            default:
                Debug.LogError("Axis输入非法");
                return vector3;
        }
    }

    /// <summary>
    /// Negates the chosen component, mirroring the vector across that axis's plane.
    /// </summary>
    public static Vector3 OverturnAxis(this Vector3 vector3, Axis axis)
    {
        switch (axis)
        {
            case Axis.X:
                return new Vector3(-vector3.x, vector3.y, vector3.z);
            case Axis.Y:
                return new Vector3(vector3.x, -vector3.y, vector3.z);
            case Axis.Z:
                return new Vector3(vector3.x, vector3.y, -vector3.z);
            default:
                Debug.LogError("Axis输入非法");
                return vector3;
        }
    }

    /// <summary>
    /// This Vector2 overload has no Z case, so Axis.Z takes the default path: it logs and returns
    /// the input.
    /// </summary>
    public static Vector2 OverturnAxis(this Vector2 vector2, Axis axis)
    {
        switch (axis)
        {
            case Axis.X:
                return new Vector2(-vector2.x, vector2.y);
            case Axis.Y:
                return new Vector2(vector2.x, -vector2.y);
            default:
                Debug.LogError("Axis输入非法");
                return vector2;
        }
    }

    /// <summary>
    /// Returns the angle from the +x axis in degrees, counter-clockwise positive, in [-180, 180);
    /// the negative x axis gives -180. Each branch takes the arctangent of a non-negative ratio
    /// whose divisor is non-zero. For example, (0, 1) gives atan(0) + 90 = 90 and (-1, -1) gives
    /// -180 + 45 = -135. The zero vector has no direction and returns float.MaxValue, so callers
    /// test for it.
    /// </summary>
    public static float ChangeToDegree(this Vector2 direction)
    {
          if (direction.y > 0)
          {
                if (direction.x > 0)
                {
                      return Mathf.Atan(direction.y / direction.x) * 180 / 3.1415926F;
                }
                else
                {
                      return Mathf.Atan(-direction.x / direction.y) * 180 / 3.1415926F + 90;
                }
          }
          else if (direction.y == 0)
          {
                if (direction.x > 0)
                {
                      return 0;
                }
                else if (direction.x == 0)
                {
                      return float.MaxValue;
                }
                else
                {
                      return -180;
                }
          }
          else
          {
                if (direction.x > 0)
                {
                      return -Mathf.Atan(-direction.y / direction.x) * 180 / 3.1415926F;
                }
                else if (direction.x == 0)
                {
                      return -90;
                }
                else
                {
                      return -180 + Mathf.Atan(direction.y / direction.x) * 180 / 3.1415926F;
                }
          }
    }

    /// <summary>
    /// GetComponentInParent checks the collider's own object and then its ancestors, so a collider
    /// on a child of the Character still resolves. Returns null if none is found.
    /// </summary>
    public static Character GetCharacter(this Collider2D collider2D)
    {
        return collider2D.GetComponentInParent<Character>();
    }

    /// <summary>
    /// A hit without a collider, such as a raycast that missed, gives null.
    /// </summary>
    public static Character GetCharacter(this RaycastHit2D raycastHit2D)
    {
        if (raycastHit2D.collider != null)
        {
            return raycastHit2D.collider.GetCharacter();
        }
     
        return null;
    }


    /// <summary>
    /// Looks up the name only among non-public instance members of the runtime type, so public or
    /// static members are not found. An unknown name makes GetField return null, and the chained
    /// GetValue then throws NullReferenceException. The three helpers below follow the same lookup
    /// rule.
    /// </summary>
    public static object GetPrivateField(this object instance, string fieldName)
    {
        return instance.GetType().GetField(fieldName,
            BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance);
    }

    public static object GetPrivateProperty(this object instance, string propertyName)
    {
        return instance.GetType().GetProperty(propertyName,
            BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance,null);
    }

    public static void SetPrivateField(this object instance, string fieldName, object value)
    {
         instance.GetType().GetField(fieldName,
            BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance,value);
    }

    public static void SetPrivateProperty(this object instance, string propertyName, object value)
    {
        instance.GetType().GetProperty(propertyName,
            BindingFlags.NonPublic | BindingFlags.Instance).SetValue(instance, value,null);
    }

    /// <summary>
    /// param becomes the argument array. An overloaded name makes GetMethod throw
    /// AmbiguousMatchException, and a void method returns null.
    /// </summary>
    public static object InvokePrivateMethod(this object instance, string methodName, params object[] param)
    {
        return instance.GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(instance,param);
    }
    #region  文本介入
    /// <summary>
    /// Unity's null check makes a missing or destroyed target return quietly. Any XJText on the
    /// same object is switched off before the plain Text is set; ChangeLocalizationText switches it
    /// back on.
    /// </summary>
    public static void ChangeText(this Component target, string text)
    {
        if (target == null) { return; }
        ZendaRa.XJText zText = target.GetComponent<ZendaRa.XJText>();
        if (zText != null)
        {
            zText.enabled = false;
        }
        Text txt = target.GetComponent<Text>();
        if (txt != null)
        {
            txt.text = text;
        }
    }

    /// <summary>
    /// TextKey must parse as an int. A non-numeric or out-of-range key, or any exception from
    /// SetValue, lands in the catch, which disables XJText, blanks the Text and logs the key. On
    /// success, XJText is enabled, refreshed and its object activated; with no XJText, nothing
    /// changes.
    /// </summary>
    public static void ChangeLocalizationText(this Component target, string TextKey)
    {

        ZendaRa.XJText zText = target.GetComponent<ZendaRa.XJText>();
        try
        {
            int KeyValue = int.Parse(TextKey);
            if (zText != null)
            {
                zText.textKey = KeyValue;
                if (!zText.enabled) zText.enabled = true;
                zText.SetValue();
                if (!zText.gameObject.activeSelf) zText.gameObject.SetActive(true);
               
            }
        }
        catch 
        {
            if (zText != null)
            {
                zText.enabled = false;
            }
            Text ordText = target.GetComponent<Text>();
            if (ordText != null)
            {
                ordText.text = string.Empty;
            }

            Debug.LogError("目标的key值有问题,请配置本地化 当前key" +
                TextKey);
            
        }
    }

    /// <summary>
    /// Same success path as the string overload, without parsing or the catch. Without an XJText,
    /// the plain Text is left as it is.
    /// </summary>
    public static void ChangeLocalizationText(this Component target, int TextKey)
    {

        ZendaRa.XJText zText = target.GetComponent<ZendaRa.XJText>();
        if (zText != null)
        {
            zText.textKey = TextKey;
            if (!zText.enabled) zText.enabled = true;
            zText.SetValue();
            if (!zText.gameObject.activeSelf) zText.gameObject.SetActive(true);
        }
    }
    #endregion

    #region  对string[]进行降序排列
    /// <summary>
    /// In-place selection sort, descending by string.CompareTo, which compares by the current
    /// culture. Each pass finds the largest remaining string and swaps it into position i: {"a",
    /// "c", "b"} becomes {"c", "b", "a"}.
    /// </summary>
    public static void SortArray(this string[] array)
    {
     
        for (int i = 0; i < array.Length; i++)
        {
            string temp = array[i];
            int tempIndex = i;

            for (int j = i + 1; j < array.Length; j++)
            {
                if (temp.CompareTo(array[j]) < 0)
                {
                    temp = array[j];
                    tempIndex = j;
                }
            }
            if (i != tempIndex)
            {
                string temp2 = array[i];
                array[i] = array[tempIndex];
                array[tempIndex] = temp2;
            }
        }
    }
    #region  数组转List
    /// <summary>
    /// Copies the elements in index order with a cast to T, and an element of another type throws
    /// InvalidCastException. Capacity is preset to array.Length.
    /// </summary>
    public static List<T> ToList<T>(this Array array)
    {
        List<T> list = new List<T>(array.Length);
        for (int i = 0; i < array.Length; i++)
        {
            list.Add((T)array.GetValue(i));
        }
        return list;
    }
    #endregion
    #endregion

    #region  禁用按钮
    /// <summary>
    /// Each path is resolved with Find under targets. interactable is set to banOrRelease itself,
    /// so true enables the buttons and false disables them; objects without a Button are skipped.
    /// </summary>
    public static void BanButton(this GameObject targets,string[] path,bool banOrRelease)
    {
        for (int i = 0; i < path.Length; i++)
        {
            Button button = targets.transform.Find(path[i]).GetComponent<Button>();
            if (button != null)
            {
                button.interactable = banOrRelease;
            }
        }
    }
    /// <summary>
    /// Same path lookup, but it sets the BagItem component's enabled flag to banOrRelease, so every
    /// path must lead to an object with a BagItem.
    /// </summary>
    public static void BanRayCast(this GameObject targets, string[] path, bool banOrRelease)
    {
        for (int i = 0; i < path.Length; i++)
        {
            BagItem bagItem = targets.transform.Find(path[i]).GetComponent<BagItem>();

            bagItem.enabled = banOrRelease;  
        }
    }
    #endregion

    #region  颜色
    /// <summary>
    /// Converts 0-255 RGB to 0-1 and leaves w as it is: (255, 128, 0, 1) gives (1, about 0.502, 0,
    /// 1).
    /// </summary>
    public static Vector4 newColor(this Vector4 color)
    {
        return new Vector4(color.x / 255f, color.y / 255f, color.z / 255f, color.w);
    }
    /// <summary>
    /// Non-extension form of the same conversion; alpha w defaults to 1 and is not divided.
    /// </summary>
    public static Vector4 newColor(float x , float y , float z , float w = 1)
    {
        return new Vector4(x / 255f, y / 255f, z / 255f, w);
    }
    #endregion

    #region  数组新增添加和删除
    /// <summary>
    /// Copies into a new array one element longer with item last. The passed array is unchanged, so
    /// the caller must keep the return value.
    /// </summary>
    public static T[] Add<T>(this T[] array , T item)
    {
        T[] tempArray = new T[array.Length + 1];
        for (int i = 0; i < array.Length; i++)
        {
            tempArray[i] = array[i];
        }

        tempArray[array.Length] = item;

        return tempArray;
    }


    /// <summary>
    /// Drops only the first element equal to item (by Equals) and returns a new, shorter array: [1,
    /// 2, 3] minus 2 gives [1, 3]. If item is absent, the original array itself is returned, and an
    /// empty input gives a new empty array.
    /// </summary>
    public static T[] Remove<T>(this T[] array, T item)
    {
        bool isFind = false;

        if (array.Length == 0) { return new T[0]; }

      
        T[] tempArray = new T[array.Length - 1];

        int TempArrayIndex = 0;

        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].Equals(item) && isFind == false)
            {
                isFind = true;
            }
            else
            {
                // When item has not been seen and tempArray is already full, this stops before the
                // last element would overflow it. Removing 5 from [1, 2] copies 1, breaks at 2,
                // and isFind being false returns the input.
                if(TempArrayIndex >= array.Length - 1)
                {
                    break;
                }

                tempArray[TempArrayIndex] = array[i];
                TempArrayIndex++;
            }
        }

        return isFind ? tempArray : array;
    }

    #endregion
}
