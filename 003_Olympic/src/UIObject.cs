/*
 * Lets an object with its own Renderer take part in NGUI drawing as a widget. Whenever its draw
 * call renders, OnRenderCallback copies the draw call's render queue onto the renderer's material,
 * so the object sorts among the surrounding UI. The texture, material and shader reported to NGUI
 * all come from that material, and their setters are ignored.
 */
using UnityEngine;
using System.Collections;

public class UIObject : UIBasicSprite
{
    int m_lastRenderQueue = -1;
    Renderer m_renderer;
    Material m_material;
    Material m_editMaterial = null;
    Rect m_rect = new Rect(0f, 0f, 1f, 1f);
    Vector4 m_border = Vector4.zero;

    protected override void Awake()
    {
        base.Awake();
        m_editMaterial = null;
        m_renderer = GetComponent<Renderer>();
        
        onRender += OnRenderCallback;
    }

    void UpdateRenderQueue()
    {
        // Cached together with the material, so OnRenderCallback can skip this work until either
        // one changes.
        m_lastRenderQueue = drawCall.renderQueue;

        if (m_renderer != null)
        {
            material.renderQueue = m_lastRenderQueue;
        }

        m_material = material;
    }

    // 오브젝트가 드로우 콜 되고 나서 머터리얼 레이어 변경이 체크 되면
    // 해당 렌더큐를 드로우 콜에 적용하고 다시 머터리얼을 드로우 콜에 붙인다
    void OnRenderCallback(Material mat)
    {
        if (drawCall != null)
        {
            // 드로우콜 렌더큐와 마지막 렌더큐가 다르거나 머터리얼이 다르면 재적용
            if (m_lastRenderQueue != drawCall.renderQueue || m_material != material)
            {
                UpdateRenderQueue();
            }
        }
    }

    System.Collections.IEnumerator OnUpdateRenderData()
    {
        yield return new WaitForEndOfFrame();
    }

    public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        // Both rects span the full 0..1 range.
        Fill(verts, uvs, cols, new Rect(0f, 0f, 1f, 1f), new Rect(0f, 0f, 1f, 1f));
    }

    public override Texture mainTexture { get { return material == null ? null : material.mainTexture; } set { } }
    public override Material material { get { return m_renderer == null ? null : m_renderer.material; } set { } }
    public override Shader shader { get { return material != null ? material.shader : null; } set { } }
    public override bool premultipliedAlpha { get { return false; } }
    public override Vector4 border { get { return m_border; } set { } }
    public Rect uvRect { get { return m_rect; } set { } }
    /// <summary>
    /// border and drawingDimensions both return m_border. No setter changes it, so both stay
    /// Vector4.zero.
    /// </summary>
    public override Vector4 drawingDimensions { get { return m_border; } }
}
