/*
 * Groups static helpers into nested structs by topic: parsing comma-separated vectors, MD5 hex
 * digests, UI pointer hit tests, creating and parenting objects, resetting transforms, and loading
 * from Resources with an error log. The structs hold no fields; each method works on its arguments
 * and on Unity globals such as EventSystem.current, Input.mousePosition and Resources. The
 * InstantiateGameObject overloads share one pattern: create the object, attach it under the
 * parent, zero its local position and rotation, set unit scale, then copy the parent's layer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Globalization;
public class IxriTro
{
    public struct TypeRelate
    {

        /// <summary>
        /// 取得預設值 [int=0 , float=0,...]
        /// </summary>
        public static T GetDefaultValue<T>()
        {
            return default(T);
        }

        /// <summary>
        /// Expects at least two comma-separated numbers with a decimal point, whatever the device's
        /// culture, e.g. "1.5,2" gives (1.5, 2). Extra parts are ignored, and fewer than two throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static Vector2 StringToVector2(string value)
        {
            string[] temp = value.Split(',');
            return new Vector2(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Same rules as StringToVector2 but needs three parts, e.g. "1,2.5,0" gives (1, 2.5, 0).
        /// </summary>
        public static Vector3 StringToVector3(string value)
        {
            string[] temp = value.Split(',');
            return new Vector3(float.Parse(temp[0], CultureInfo.InvariantCulture), float.Parse(temp[1], CultureInfo.InvariantCulture), float.Parse(temp[2], CultureInfo.InvariantCulture));
        }

    }

    public struct SecureRelate
    {
        /// <summary>
        /// 傳入字串，並輸出MD5
        /// </summary>
        public static string MD5Type(string ConvertString , bool isShort = false , bool isToUpper = false)
        {
            using MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // The text is turned into bytes with Encoding.Default, so for non-ASCII input the
            // digest follows the runtime's default encoding.
            string result = string.Empty;
            if (isShort)
            {
                // MD5 gives 16 bytes. The short form formats 8 bytes starting at index 4, which
                // leaves 16 hex characters once the dashes are removed.
                result = System.BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(ConvertString)), 4, 8);
            }
            else
            {
                // The full form formats all 16 bytes, which leaves 32 hex characters once the
                // dashes are removed.
                result = System.BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(ConvertString)));
            }
            // BitConverter writes bytes as dash-separated pairs like "0A-1B", and removing the
            // dashes gives one continuous hex string.
            result = result.Replace("-", string.Empty);
            if (isToUpper)
                return result.ToUpper();
            return result.ToLower();
        }
    }

    public struct UGUIRelate
    {
        public static bool IsPointerOverUIObject()
        {
            // Builds a pointer event at the current mouse position and raycasts through every
            // raycaster of the current EventSystem. A hit on anything they report counts, not only
            // on a particular canvas.
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            return results.Count > 0;
        }

        public static bool IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition)
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = screenPosition;
            // Tests just this canvas and needs a GraphicRaycaster on the canvas's own GameObject.
            GraphicRaycaster raycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();
            List<RaycastResult> results = new List<RaycastResult>();
            raycaster.Raycast(eventDataCurrentPosition, results);
            return results.Count > 0;
        }
    }

    public struct GameObjectRelate
    {

        public static void SwitchObjectActive (GameObject go) {
           
            go.SetActive(!go.activeSelf);
        }

        public static void ClearChild(Transform parent)
        {
            // Walks from the last child down because each SetParent(null) takes the child out of
            // parent at once. Counting upward would shift the indices and skip children.
            for (int i = parent.childCount - 1 ; i >= 0 ; i--)
            { 
                Transform child =  parent.GetChild(i);
                child.SetParent(null);
                GameObject.DestroyImmediate(child.gameObject);
            }
        }

        public static void CloseChild(Transform parent) {

            // Only direct children are deactivated; their own children keep their active flags.
            for (int i = parent.childCount - 1; i >= 0; i--) {
                Transform child = parent.GetChild(i);
                child.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 設置陣列內是否啟用
        /// </summary>
        public static void SetArrayActive<T>(T[] array , bool IsActive)where T : MonoBehaviour
        {
            // Every element is dereferenced, so the array must hold no null entries.
            for (int i = 0; i < array.Length; i++)
            {
                array[i].gameObject.SetActive(IsActive);
            }
        }

        /// <summary>
        /// 設置陣列內是否啟用
        /// </summary>
        public static void SetArrayActive(GameObject[] array, bool IsActive)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i].SetActive(IsActive);
            }
        }


        /// <summary>
        /// 建立物件
        /// </summary>
        public static GameObject InstantiateGameObject(GameObject parent , string name)
        {
            GameObject go = new GameObject(name);

            // With a null parent the new object stays at the scene root with its default transform
            // and layer.
            if (parent != null)
            {
                Transform t = go.transform;
                t.SetParent(parent.transform);
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;

                RectTransform RT = go.transform as RectTransform;
                if (RT != null)
                {
                    RT.anchoredPosition3D = Vector3.zero;
                    RT.localRotation = Quaternion.identity;
                    RT.localScale = Vector3.one;

                    // Stretched anchors (min differs from max) have their offsets zeroed so the
                    // object fills the anchored area; anchors at a single point keep their size.
                    if (RT.anchorMin.x != RT.anchorMax.x || RT.anchorMin.y != RT.anchorMax.y)
                    {
                        RT.offsetMin = Vector2.zero;
                        RT.offsetMax = Vector2.zero;
                    }
                }
                // Copying the parent's layer keeps the child in the same camera and raycast layer
                // as the parent.
                go.layer = parent.layer;
            }
            return go;
        }

        /// <summary>
        /// 建立物件
        /// </summary>
        public static GameObject InstantiateGameObject(GameObject parent, GameObject prefab)
        {
            // The copy keeps the prefab's own transform values unless a parent is given below.
            GameObject go = GameObject.Instantiate(prefab);

            if (go != null && parent != null)
            {
                Transform t = go.transform;
                t.SetParent(parent.transform);
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                
                RectTransform RT = go.transform as RectTransform;
                if (RT != null)
                {
                    RT.anchoredPosition3D = Vector3.zero;
                    RT.localRotation = Quaternion.identity;
                    RT.localScale = Vector3.one;

                    // With stretched anchors the offsets are zeroed so the copy fills the anchored
                    // area; with anchors at a point it keeps the prefab's size.
                    if (RT.anchorMin.x != RT.anchorMax.x || RT.anchorMin.y != RT.anchorMax.y)
                    {
                        RT.offsetMin = Vector2.zero;
                        RT.offsetMax = Vector2.zero;
                    }
                }
                go.layer = parent.layer;
            }
            return go;
        }

        public static T InstantiateGameObject<T>(Transform parent, T Obj) where T:MonoBehaviour
        {
            T obj = GameObject.Instantiate(Obj);
            // parent is dereferenced here and again at the end, so this overload needs a non-null
            // parent.
            if (obj != null && parent.gameObject != null)
            {
                Transform t = obj.transform;
                t.SetParent(parent);
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.transform.localScale = Vector3.one;

            }
            // Unlike the other overloads, the RectTransform reset runs outside the parent check.
            RectTransform RT = obj.transform as RectTransform;
            if (RT != null)
            {
                RT.anchoredPosition3D = Vector3.zero;
                RT.localRotation = Quaternion.identity;
                RT.localScale = Vector3.one;

                if (RT.anchorMin.x != RT.anchorMax.x || RT.anchorMin.y != RT.anchorMax.y)
                {
                    RT.offsetMin = Vector2.zero;
                    RT.offsetMax = Vector2.zero;
                }
            }
            obj.gameObject.layer = parent.gameObject.layer;
            return obj;
        }
    }

    public struct TransformRelate
    {

        /// <summary>
        /// 重設Transform
        /// </summary>
        public static void ResetTransform(Transform trans)
        {

            // Sets local values, so the object sits at its parent's origin with no rotation and
            // unit scale.
            trans.localRotation = Quaternion.identity;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;

        }

        /// <summary>
        /// 重設RectTransform
        /// </summary>
        public static void ResetRectTransform(RectTransform rectTrans)
        {

            // Anchors and pivot go to the centre (0.5, 0.5), which places the object at the middle
            // of its parent. sizeDelta is not changed.
            rectTrans.anchoredPosition = Vector2.zero;
            rectTrans.anchorMin = Vector2.one * 0.5f;
            rectTrans.anchorMax = Vector2.one * 0.5f;
            rectTrans.pivot = Vector2.one * 0.5f;
            rectTrans.localRotation = Quaternion.identity;
            rectTrans.localScale = Vector3.one;

        }

    }

    public struct AssetRelate
    {
        /// <summary>
        /// 載入資料並進行NULL檢查
        /// </summary>
        public static T ResourcesLoadCheckNull<T>(string name) where T : Object
        {
            // Resources.Load returns null when no asset of type T exists at that path under a
            // Resources folder, and the error log then names the path.
            T t = Resources.Load<T>(name);
            if (t == null)
            {
                Debug.LogError("Resources.Load [ " + name + " ] is Null !!");
                return null;
            }
            return t;
        }

        /// <summary>
        /// 載入Sprite
        /// </summary>
        public static Sprite ResourcesLoadSprite(string name)
        {
            // The name is relative to a Sprites folder inside Resources, e.g. "Icon" loads
            // "Sprites/Icon".
            return ResourcesLoadCheckNull<Sprite>("Sprites/" + name);
        }


    }


}
