/*
 * Keeps a RageSpline's points on a list of transforms and scrolls the renderer's texture
 * horizontally. Start creates one point per transform and sums the 2D segment lengths into
 * totalLineLength, adding the closing segment when closedLoop is set. Update moves the existing
 * points every frame and rebuilds the mesh.
 */
using UnityEngine;

public class LineRendererController : MonoBehaviour
{
    [SerializeField]
    private RageSpline myRageSpline;

    [SerializeField]
    private float MaxTextureOffsetPerFrame = 0.1f;

    [SerializeField]
    private bool closedLoop;

    [SerializeField]
    private Renderer myRenderer;

    [SerializeField]
    private Transform[] transformsList;

    private float totalLineLength;

    void Awake()
    {
        
    }

    // Use this for initialization
    void Start()
    {
        myRageSpline.ClearPoints();
        for (int i = 0, pointsCount = transformsList.Length; i < pointsCount; i++) {
            Transform t = transformsList[i];
            // Index i ties each spline point to the transform at the same position in
            // transformsList.
            myRageSpline.AddPointWorldSpace(i, t.position, t.position);
        }

        for (int i = 0; i < transformsList.Length - 1; i++) {
            totalLineLength += Vector2.Distance(transformsList[i].position, transformsList[i + 1].position);
        }

        if (closedLoop) {
            totalLineLength += Vector2.Distance(transformsList[transformsList.Length - 1].position, transformsList[0].position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0, pointsCount = transformsList.Length; i < pointsCount; i++) {
            Transform t = transformsList[i];
            // Only sets points that already exist, so transformsList must keep its length after
            // Start.
            myRageSpline.SetPointWorldSpace(i, t.position, Vector3.one * 0.1f);
        }
        myRageSpline.RefreshMesh();
    }

    public void OffsetTexture(float offset)
    {
        // Clamps the offset to ±MaxTextureOffsetPerFrame: with a limit of 0.1, an offset of 0.25
        // becomes 0.1.
        if (offset > MaxTextureOffsetPerFrame) {
            offset = MaxTextureOffsetPerFrame;
        }
        if (offset < -MaxTextureOffsetPerFrame) {
            offset = -MaxTextureOffsetPerFrame;
        }

        var currentMainTextureOffset = myRenderer.material.mainTextureOffset;
        // The offset drops its whole turns once it passes ±100, so it never grows without bound and
        // the texture does not jump.
        if (currentMainTextureOffset.x > 100 || myRenderer.material.mainTextureOffset.x < -100) {
            // Example: an offset of 100.3 becomes 0.3, and y is reset to 0.
            myRenderer.material.mainTextureOffset = new Vector2(currentMainTextureOffset.x % 1, 0);
        }
        myRenderer.material.mainTextureOffset += new Vector2(offset, 0);
    }
}
