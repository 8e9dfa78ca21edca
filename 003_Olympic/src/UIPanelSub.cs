/*
 * An NGUI UIPanel that also forces the plain Renderers under it into the panel's render order.
 * Each child Renderer gets a RenderData that records its material's original renderQueue.
 * LateUpdate sets every such material's queue to the panel's startingRenderQueue, and a coroutine
 * that waits for end of frame puts the recorded queue back. OnUpdate rebuilds the RenderData list
 * whenever the child renderer count changes, and OnDisable tears it down. In the editor outside
 * play mode it works on sharedMaterial and swaps a non-saved copy onto the renderer for the frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[ ExecuteInEditMode ]
[ AddComponentMenu( "NGUI/UI/NGUI SubPanel" ) ]
public class UIPanelSub : UIPanel
{
    //! ---------------------------------------------------------------------
    class RenderData
    {
        //! render
        private Renderer m_renderer = null;
        

        //! material
        private Material m_originMaterial = null;
        /// <summary>
        /// Non-saved copy of the shared material, made only in the editor outside play mode, and
        /// swapped onto the renderer between PreUpdate and PostUpdate.
        /// </summary>
        private Material m_editMaterial = null;        //! editor cache material
        
        //! renderQueue
        private int m_originRenderQueue = 3000;         //! 원본 랜더 큐값

        // ---------------------------------------------------------------------
        public RenderData()
        {
        }

        /// <summary>
        /// Returns false for a null renderer and, in edit mode, for a missing shared material or a
        /// shader name that Shader.Find cannot resolve; ReBuildRenderData then leaves that renderer
        /// out.
        /// </summary>
        public bool Create( Renderer renderer )
        {
            if( null == renderer )
            {
                return false;
            }

            m_renderer = renderer;

            if( Application.isEditor == true && Application.isPlaying == false )
            {
                //! 에디터 반짝거림 방지
                if ( null == m_renderer.sharedMaterial )
                {
                    return false;
                }

                string shaderName = m_renderer.sharedMaterial.shader.name;
                Shader newShader = Shader.Find( shaderName );
                if ( null == newShader )
                {
                    return false;
                }

                Material newEditMaterial = new Material( m_renderer.sharedMaterial );
                {
                    newEditMaterial.name = m_renderer.sharedMaterial.name;
                    // DontSave keeps the copy out of saved scenes and assets, so it has to be
                    // freed with DestroyImmediate in Destroy.
                    newEditMaterial.hideFlags = HideFlags.DontSave | HideFlags.NotEditable;
                    newEditMaterial.CopyPropertiesFromMaterial( m_renderer.sharedMaterial );

                    // Enabling each keyword on the copy makes its shader variant match the
                    // original's.
                    string[] keywordList = m_renderer.sharedMaterial.shaderKeywords;
                    for ( int i = 0; i < keywordList.Length; ++i )
                    {
                        newEditMaterial.EnableKeyword( keywordList[i] );
                    }

                    newEditMaterial.shader = newShader;
                }

                // The queue is read before any swap so that PostUpdate and Destroy can restore it.
                m_originRenderQueue = m_renderer.sharedMaterial.renderQueue;
                m_originMaterial = m_renderer.sharedMaterial;
                m_editMaterial = newEditMaterial;
            }
            else
            {
                // In play mode renderer.material gives this renderer its own material instance, so
                // the queue changes below touch only this renderer.
                m_originRenderQueue = m_renderer.material.renderQueue;
                m_originMaterial = m_renderer.material;
                m_editMaterial = null;
            }
            
            return true;

        }

        /// <summary>
        /// Puts back the original material and queue, frees the edit copy and clears every
        /// reference; after this PreUpdate and PostUpdate return at once until Create runs again.
        /// </summary>
        public void Destroy()
        {
            //! 에러 예외 처리
            if( null == m_renderer )
            {
                if( Application.isEditor == true &&
                    Application.isPlaying == false &&
                    null != m_editMaterial )
                {
                    Object.DestroyImmediate( m_editMaterial );
                }
            }
            else if( Application.isEditor == true && Application.isPlaying == false )
            {

                // The swap back comes first so that the queue restore below lands on the original
                // material, not on the copy about to be destroyed.
                if( null != m_renderer.sharedMaterial &&
                    m_editMaterial == m_renderer.sharedMaterial )
                {
                    m_renderer.sharedMaterial = m_originMaterial;
                }

                if( null != m_renderer.sharedMaterial &&
                    m_originMaterial == m_renderer.sharedMaterial )
                {
                    m_renderer.sharedMaterial.renderQueue = m_originRenderQueue;
                }

                if( m_editMaterial != null )
                {
                    Object.DestroyImmediate( m_editMaterial );
                }
            }
            else
            {
                //! 플레이 하고 있을때
                m_renderer.material.renderQueue = m_originRenderQueue;
            }
            
            m_originMaterial = null;
            m_editMaterial = null;

            m_renderer = null;
        }

        /// <summary>
        /// Swaps the edit copy on in edit mode, then sets the active material's queue to the
        /// panel's queue; PostUpdate must follow in the same frame.
        /// </summary>
        public void PreUpdate( int renderQueue )
        {
            //! 에러 예외 처리
            if( null == m_renderer )
            {
                return;
            }

            if( null != m_editMaterial )
            {
                // If another material was assigned since Create, the data is rebuilt around it;
                // Destroy clears m_renderer, so the renderer is kept in a local first.
                if( m_originMaterial != m_renderer.sharedMaterial )
                {
                    Renderer renderer = m_renderer;
                    Destroy();
                    Create( renderer );
                }

                if( null != m_renderer.sharedMaterial )
                {
                    m_renderer.sharedMaterial = m_editMaterial;
                }
            }

            //! renderQueue 설정
            Material material = GetMaterial();
            if( null != material )
            {
                material.renderQueue = renderQueue;
            }
        }

        /// <summary>
        /// Undoes PreUpdate once the frame has rendered, putting back the original shared material
        /// in edit mode and the recorded queue.
        /// </summary>
        public void PostUpdate()
        {
            //! 에러 예외 처리
            if( null == m_renderer )
            {
                return;
            }

            if( null != m_editMaterial )
            {
                if( m_renderer.sharedMaterial )
                {
                    m_renderer.sharedMaterial = m_originMaterial;
                }
            }

            //! renderQueue 환원
            Material material = GetMaterial();
            if( null != material )
            {
                material.renderQueue = m_originRenderQueue;
            }
        }

        // ---------------------------------------------------------------------
        private Material GetMaterial()
        {
            if( null == m_renderer )
            {
                return null;
            }

            // Outside play mode material would instantiate a new material on the renderer, so the
            // shared one is used.
            if( Application.isEditor == true && Application.isPlaying == false )
            {
                return m_renderer.sharedMaterial;
            }

            return m_renderer.material;
        }
    }


    //! ---------------------------------------------------------------------
    private Renderer[]                  m_childRenderer = null;                 //! child render list;
    /// <summary>
    /// Holds one entry per child renderer that Create accepted; its Count is compared with
    /// m_childRenderer.Length to spot changes.
    /// </summary>
    private List<RenderData>            m_editRenderDataList = new List<RenderData>();              //! editor update cache data;

    // ---------------------------------------------------------------------
    protected override void OnInit()
    {
        base.OnInit();

        // In play mode this array is filled only here, so added or removed renderers are noticed
        // only in edit mode.
        m_childRenderer = GetComponentsInChildren<Renderer>();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        // Restores every child's material and queue; the list is left empty, so OnUpdate rebuilds
        // it while child renderers exist.
        DestoryRenderData();
    }

    // Update is called once per frame
    protected override void OnUpdate()
    {
        base.OnUpdate();

        if ( Application.isEditor == true && Application.isPlaying == false )
        {
            // In edit mode the children are re-read on every update, so hierarchy edits are picked
            // up.
            m_childRenderer = GetComponentsInChildren<Renderer>();
        }

        // Only counts are compared; a mismatch in either direction rebuilds the whole list from
        // the current children.
        if( m_childRenderer.Length != m_editRenderDataList.Count )
        {
            ReBuildRenderData();
        }
    }

    /// <summary>
    /// Runs after all Update calls, so the overridden queues hold from here until the end-of-frame
    /// restore.
    /// </summary>
    void LateUpdate()
    {
        //! 먼저 Update를 수행하고 난 후 다시 되돌려 줘야 한다.
        for( int renderIndex = 0; renderIndex < m_editRenderDataList.Count; ++renderIndex )
        {
            //! render는 무조건 한개이기 때문에
            RenderData renderData = m_editRenderDataList[renderIndex];
            if( null == renderData )
            {
                continue;
            }

            // Example: with startingRenderQueue 3000 every child material renders at queue 3000
            // this frame, whatever queue Create recorded.
            renderData.PreUpdate( startingRenderQueue );
        }

        if( m_editRenderDataList.Count > 0 )
        {
            // A new coroutine starts on every frame that has entries and pairs with this frame's
            // PreUpdate calls.
            StartCoroutine( OnUpdateRenderData() );
        }
    }



    // ---------------------------------------------------------------------
    private IEnumerator OnUpdateRenderData()
    {
        // Waiting for end of frame lets the cameras render with the overridden queues before the
        // originals go back.
        yield return new WaitForEndOfFrame();

        for ( int renderIndex = 0; renderIndex < m_editRenderDataList.Count; ++renderIndex )
        {
            //! render는 무조건 한개이기 때문에
            RenderData renderData = m_editRenderDataList[renderIndex];
            if ( null == renderData )
            {
                continue;
            }

            renderData.PostUpdate();
        }
    }


    // ---------------------------------------------------------------------
    private void ReBuildRenderData()
    {
        //! 기존 렌더 데이타 제거
        DestoryRenderData();

        //! 새로운 렌더 데이타 생성
        Renderer[] childRender = GetComponentsInChildren<Renderer>();
        // Null entries are skipped and a failed Create leaves a renderer out, so the list can be
        // shorter than the array.
        for( int renderIndex = 0; renderIndex < childRender.Length; ++renderIndex )
        {
            if( null == childRender[renderIndex] )
            {
                continue;
            }

            RenderData renderData = new RenderData();
            if( true == renderData.Create( childRender[renderIndex] ) )
            {
                m_editRenderDataList.Add( renderData );
            }
        }
    }

    /// <summary>
    /// Calls Destroy on each entry to restore materials and queues and to free the edit copies,
    /// then empties the list.
    /// </summary>
    private void DestoryRenderData()
    {
        foreach( RenderData renderData in m_editRenderDataList )
        {
            if( null == renderData )
            {
                continue;
            }

            renderData.Destroy();
        }

        m_editRenderDataList.Clear();
    }
}
