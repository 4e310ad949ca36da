/*
 * Swaps textures on Spine skeleton slots when skin-change events arrive from an AnimationBridge on
 * the same object. Start subscribes to those events. Each event name is matched against every
 * textureRegister entry, and each match replaces its slot's region attachment with a copy drawn
 * from that entry's texture. The copy takes its region from the whole texture and gets a new
 * Sprites/Default material. It keeps the original attachment's size and placement, so the new
 * image takes the old one's frame.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using ZendaRa.StrategyGameKit;
/// <summary>
/// 接受动画信号，更换皮肤。
/// </summary>
[RequireComponent(typeof(SkeletonAnimation))]
public class SkinChanger :MonoBehaviour
{
    /// <summary>
    /// Several entries may share one event name; every matching entry is applied.
    /// </summary>
    public TextureRegister[] textureRegister;//所有换肤事件集合（外部赋值）

    private SkeletonAnimation anim;
    private AnimationBridge animationBridge;

    void Start()//订阅换肤信号
    {
        anim = GetComponent<SkeletonAnimation>();
        animationBridge = GetComponent<AnimationBridge>();
        // The bridge is optional; without it no event is received and the skeleton is never
        // changed.
        if (animationBridge != null)
        {
            animationBridge.SkinChangeEvent += OnSkinChanged;
        }
    }
    /// <summary>
    /// 换肤
    /// </summary>
    private void OnSkinChanged(object sender, SkinChangeEventArgs e)
    {
        // The loop does not stop at the first match, so one event can swap several slots.
        for (int i = 0; i < textureRegister.Length; i++)
        {
            if (e.eventName.Equals(textureRegister[i].eventName))
            {
                // FindSlot can give null for an unknown slot name; the method below then returns
                // null and leaves the skeleton as it was.
                CreateRegionAttachmentByTexture(anim.skeleton.FindSlot(textureRegister[i].slotName), textureRegister[i].texture);
            }
        }
    }
    /// <summary>
    /// 自由制作一个区域附件加到骨架中并绘制 slot 对应位置为 texture
    /// </summary>
    public Material CreateRegionAttachmentByTexture(Slot slot, Texture2D texture)
    {
        if (slot == null) return null;
        RegionAttachment ra = slot.Attachment as RegionAttachment;
        // Only region attachments are handled: an empty slot, a mesh attachment or a missing
        // texture returns null with no change.
        if (ra == null || texture == null) return null;
        //制作一个和原附件一样的区域附件
        RegionAttachment newAttachment = new RegionAttachment(ra.Name);
        //修改图片
        newAttachment.RendererObject = CreateRegion(texture);
        // Size, offset, position, rotation and scale come from the original, so the whole texture
        // is stretched into the old attachment's frame.
        newAttachment.Width = ra.Width;
        newAttachment.Height = ra.Height;
        newAttachment.offset = ra.offset;
        newAttachment.Path = ra.Path;
        newAttachment.X = ra.X;
        newAttachment.y = ra.Y;
        newAttachment.Rotation = ra.Rotation;
        newAttachment.ScaleX = ra.ScaleX;
        newAttachment.ScaleY = ra.ScaleY;
        //如果不按照ground而是newAttachment.ScaleX = ra.ScaleX * texture.width/(ra as AtlasRegion).width; 之类的按比例修改，
        //就要把下面参数设置为 (texture.width/(ra as AtlasRegion).width ， texture.height/(ra as AtlasRegion).height)
        newAttachment.SetUVs(0, 1, 1, 0, false);

        //制作材质
        var m = new Material(Shader.Find("Sprites/Default"));
        // The material is stored on the region's page, which is where the Spine Unity renderer
        // reads the material for this attachment.
        m.mainTexture = texture;
        (newAttachment.RendererObject as AtlasRegion).page.rendererObject = m;
        //应用新附件
        slot.Attachment = newAttachment;
        // Every call builds a fresh material and returns it to the caller.
        return m;
    }

    /// <summary>
    /// 自由制作一个网格附件加到骨架中并绘制 slot 对应位置为 texture
    /// </summary>
    public Material CreateMeshAttachmentByTexture(Slot slot, Texture2D texture)
    {
        if (slot == null) return null;
        MeshAttachment ma = slot.Attachment as MeshAttachment;
        if (ma == null || texture == null) return null;
        MeshAttachment newAttachment = new MeshAttachment(ma.Name);

        newAttachment.RendererObject = CreateRegion(texture);

        //基本参数
        newAttachment.Path = ma.Path;
        // Bones, edges, triangles and vertices come from the original, so the new mesh deforms
        // exactly like the old one.
        newAttachment.Bones = ma.Bones;
        newAttachment.Edges = ma.Edges;
        newAttachment.Triangles = ma.triangles;
        newAttachment.Vertices = ma.Vertices;
        newAttachment.WorldVerticesLength = ma.WorldVerticesLength;
        newAttachment.HullLength = ma.HullLength;

        //目前只把Region相关的属性进行了数值传递，网格使用属性没有赋值，需要时可以赋值。

        newAttachment.RegionRotate = false;
        // U 0 to 1 and V 1 to 0 span the full texture, matching the region built by CreateRegion;
        // UpdateUVs then maps RegionUVs into that span.
        newAttachment.RegionU = 0;
        newAttachment.RegionV = 1;
        newAttachment.RegionU2 = 1;
        newAttachment.RegionV2 = 0;
        newAttachment.RegionUVs = ma.RegionUVs;
        newAttachment.UpdateUVs();

        var m = new Material(Shader.Find("Sprites/Default"));
        m.mainTexture = texture;
        (newAttachment.RendererObject as AtlasRegion).page.rendererObject = m;
        slot.Attachment = newAttachment;
        return m;
    }
   
    //以texture为基础造一个区域用的脚本（关键）
    private AtlasRegion CreateRegion(Texture2D texture)
    {
        // The region and its single page both take the texture's size, so UV 0 to 1 covers the
        // whole image; for example, a 256x128 texture gives a 256x128 region on a 256x128 page.
        var ar = new AtlasRegion();
        ar.width = texture.width;
        ar.height = texture.height;
        ar.originalWidth = texture.width;
        ar.originalHeight = texture.height;
        ar.rotate = false;//所使用图片不能旋转
        ar.page = new AtlasPage();
        ar.page.name = texture.name;
        ar.page.width = texture.width;
        ar.page.height = texture.height;
        // Clamping keeps edge pixels from wrapping around to the opposite side of the image.
        ar.page.uWrap = TextureWrap.ClampToEdge;
        ar.page.vWrap = TextureWrap.ClampToEdge; 
        return ar;
    }
}
