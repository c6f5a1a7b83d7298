/*
 * Draws up to five lightning strips as quads in one dynamic mesh. Each frame, a caller resets the
 * slot count with BeginUpdateData and adds one strip per AddLightning call. Update then rebuilds
 * vertex positions and UVs for the used slots and collapses the rest to the origin. Start has to
 * run before AddLightning, because it creates the slot objects, builds the fixed triangle list and
 * attaches the object to a global parent.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public class IronMagnetLightningEffectRenderer : MonoBehaviour
    {
        public MeshRenderer meshRenderer;
        public MeshFilter meshFilter;

        /// <summary>
        /// Five slots of four vertices each give the twenty vertices below; slot i owns vertices 4i
        /// to 4i+3.
        /// </summary>
        private const int LIGHTNING_COUNT = 5;
        private const int VERTEX_COUNT = 20;

        private const float UV_SIZE_PER_LIGHTNING = 0.25f;
        private const float HALF_WIDTH = 0.5f;
        private const float LIGHTNING_LENGTH = 3.0f;

        private readonly Lightning[] _lightnings = new Lightning[LIGHTNING_COUNT];
        private readonly Vector3[] _vertices = new Vector3[VERTEX_COUNT];
        private readonly Vector2[] _uvs = new Vector2[VERTEX_COUNT];
        private readonly Color32[] _colors32 = new Color32[VERTEX_COUNT];

        /// <summary>
        /// Slots below this count are drawn. BeginUpdateData zeroes it and AddLightning advances
        /// it.
        /// </summary>
        private int _usedLightningCount = 0;

        public void BeginUpdateData()
        {
            _usedLightningCount = 0;
        }

        public void AddLightning(Vector2 start, Vector2 end, Color color)
        {
            // Requests beyond the fifth in a frame are dropped without notice.
            if (_usedLightningCount < LIGHTNING_COUNT)
            {
                Lightning lightning = _lightnings[_usedLightningCount];
                lightning.start = start;
                lightning.end = end;

                // Channels are scaled from 0..1 to 0..255. Alpha comes from the slot's fixed
                // random value rather than from the passed colour, so each slot keeps its own
                // alpha for the object's lifetime.
                Color32 color32 = new Color32((byte)(color.r * 0xFF), (byte)(color.g * 0xFF), (byte)(color.b * 0xFF), (byte)(lightning.random * 0xFF));

                _colors32[4 * _usedLightningCount + 0] = color32;
                _colors32[4 * _usedLightningCount + 1] = color32;
                _colors32[4 * _usedLightningCount + 2] = color32;
                _colors32[4 * _usedLightningCount + 3] = color32;
                _usedLightningCount++;
            }
        }

        private void Start()
        {
            for (int i = 0; i < _lightnings.Length; i++)
            {
                _lightnings[i] = new Lightning();
                // Drawn once per slot here and reused as the alpha that AddLightning writes.
                _lightnings[i].random = Random.value;
            }

            meshRenderer.sortingLayerName = SortingLayers.GAMEPLAY_ELEMENTS;
            meshRenderer.sortingOrder = -1;
            MeshRendererGlobalParent.Instance.Attach(transform);

            Mesh mesh = new Mesh();
            mesh.MarkDynamic();
            mesh.vertices = _vertices;

            // Two triangles per slot, (a, b, c) and (b, d, c), matching the vertex layout that
            // UpdateMesh writes: start-low, end-low, start-high, end-high.
            int[] triangles = new int[LIGHTNING_COUNT * 3 * 2];

            for (int q = 0; q < LIGHTNING_COUNT; q++)
            {
                int a = q * 4 + 0;
                int b = q * 4 + 1;
                int c = q * 4 + 2;
                int d = q * 4 + 3;

                int i = (q * 3 * 2);

                triangles[i + 0] = a;
                triangles[i + 1] = b;
                triangles[i + 2] = c;
                triangles[i + 3] = b;
                triangles[i + 4] = d;
                triangles[i + 5] = c;
            }

            mesh.triangles = triangles;

            meshFilter.mesh = mesh;
            // Fills the vertex and UV arrays right away. No lightning has been added yet, so every
            // slot is collapsed.
            UpdateMesh(0.0f);
        }

        private void Update()
        {
            UpdateMesh(Time.deltaTime);
        }

        private void UpdateMesh(float dt)
        {
            Mesh mesh = meshFilter.mesh;

            for (int i = 0; i < LIGHTNING_COUNT; i++)
            {
                Lightning lightning = _lightnings[i];

                int vertexIndex = (i * 4);

                if (i < _usedLightningCount)
                {
                    // Example: start (0,0) and end (3,4) give length 5 and normal (-0.8, 0.6).
                    // With HALF_WIDTH, each side is offset by (-0.4, 0.3), making the strip one
                    // unit wide, and u runs to 5/3, one texture span per 3 units.
                    Vector2 dir = lightning.end - lightning.start;
                    float length = dir.magnitude;

                    Vector2 normal = new Vector2(dir.y * -1, dir.x).normalized;
                    Vector2 halfNormal = normal * HALF_WIDTH;

                    _vertices[vertexIndex + 0] = lightning.start - halfNormal;
                    _vertices[vertexIndex + 1] = lightning.end - halfNormal;
                    _vertices[vertexIndex + 2] = lightning.start + halfNormal;
                    _vertices[vertexIndex + 3] = lightning.end + halfNormal;

                    float u0 = 0.0f;
                    float u1 = length / LIGHTNING_LENGTH;
                    float v0 = 0.0f;
                    float v1 = UV_SIZE_PER_LIGHTNING;

                    _uvs[vertexIndex + 0] = new Vector2(u0, v0);
                    _uvs[vertexIndex + 1] = new Vector2(u1, v0);
                    _uvs[vertexIndex + 2] = new Vector2(u0, v1);
                    _uvs[vertexIndex + 3] = new Vector2(u1, v1);
                }
                else
                {
                    // Unused slots become zero-area quads at the origin and draw nothing. Their
                    // old UVs and colours are left as they were.
                    _vertices[vertexIndex + 0] = Vector3.zero;
                    _vertices[vertexIndex + 1] = Vector3.zero;
                    _vertices[vertexIndex + 2] = Vector3.zero;
                    _vertices[vertexIndex + 3] = Vector3.zero;
                }
            }

            mesh.colors32 = _colors32;
            mesh.uv = _uvs;
            mesh.vertices = _vertices;

            // Passing false keeps the mesh readable on the CPU side, so the arrays can be assigned
            // again next frame. Bounds are then recomputed to fit the new vertex positions.
            mesh.UploadMeshData(false);
            mesh.RecalculateBounds();
        }

        private class Lightning
        {
            public Vector2 start;
            public Vector2 end;

            public float random;
        }
    }
}
