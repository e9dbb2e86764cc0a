/*
 * A UI mesh effect that spreads the characters of a Text on the same object by a spacing given in
 * hundredths of the font size. ModifyMesh copies the vertex positions out of the VertexHelper and
 * passes them to ModifyVertices. ModifyVertices shifts each character's quad right by the spacing
 * times its index in the line, minus an alignment offset that keeps centered and right-aligned
 * lines in place. ModifyMesh then writes the positions back. Changing spacing marks the graphic's
 * vertices dirty so the mesh is rebuilt.
 */
using System.Linq;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/Letter Spacing", 14)]
    public class LetterSpacing : BaseMeshEffect
    {
        [SerializeField]
        private float m_spacing = 0f;


        protected LetterSpacing()
        { }
        
        public float spacing
        {
            get { return m_spacing; }
            set
            {
                // Setting the same value skips the rebuild.
                if (m_spacing == value)
                    return;

                m_spacing = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }
        
        void ModifyVertices(Vector3[] verts)
        {
            var text = GetComponent<Text>();
            if (text == null)
            {
                Debug.LogWarning("LetterSpacing: Missing Text component");
                return;
            }
            
            var lines = text.text.Split('\n'); 
            
            var modifier = Vector3.zero;
            // Spacing 10 at font size 20 gives 2 units between neighbouring characters.
            var letterSpacing = spacing * text.fontSize / 100;
            var modifyVertical = 0f;
            var i = 0;
            
            // The alignment chooses how much of a line's added width is shifted back: none for
            // left, half for center, all for right.
            switch (text.alignment)
            {                
                case TextAnchor.UpperLeft:
				case TextAnchor.MiddleLeft:
				case TextAnchor.LowerLeft:
                    modifyVertical = 0f;
                    break;
                
                case TextAnchor.UpperCenter:
				case TextAnchor.MiddleCenter:
				case TextAnchor.LowerCenter:
                    modifyVertical = 0.5f;
                    break;
                
                default:          // TextAnchor.Upper, Middle, or Lower Right
                    modifyVertical = 1f;
                    break;
                
            }
            
            foreach (var line in lines)
            {               
                // A 5-character centered line with letterSpacing 2 grows by 8 and is shifted back
                // 4, so its characters move by -4, -2, 0, 2 and 4.
                var centerOffset = (line.Length - 1) * letterSpacing * modifyVertical;
                
                // modify the location of each vertice - each map to one character
                for (int j = 0; j < line.Length; j++)
                {
                    // Each character owns four consecutive vertices, indexed by i, which counts
                    // across all lines.
                    var vi0 = i * 4;
                    var vi1 = i * 4 + 1;
                    var vi2 = i * 4 + 2;
                    var vi3 = i * 4 + 3;
                    
                    // Stops once the text has more characters than the mesh has quads, so indexes
                    // past the array are never read.
                    if (vi3 > verts.Length - 1)
                    {
                        return;
                    }   
                    
                    var v0 = verts[vi0];
                    var v1 = verts[vi1];
                    var v2 = verts[vi2];
                    var v3 = verts[vi3];    
                    
                    modifier = Vector3.right * (letterSpacing * j - centerOffset);
                    
                    v0 += modifier;
                    v1 += modifier;
                    v2 += modifier;
                    v3 += modifier;
                    
                    verts[vi0] = v0;
                    verts[vi1] = v1;
                    verts[vi2] = v2;
                    verts[vi3] = v3;
                    
                    i++;
                }
                //ignore new line character since it doesn't exist as a mesh
                i++;
            }
        }
        
        public override void ModifyMesh(VertexHelper vh)
        {
            // An inactive effect leaves the mesh untouched.
            if (!IsActive())
                return;
            
            
            // Only positions are changed, and colors, UVs and other vertex fields are written back
            // as they were read.
            var verts = new System.Collections.Generic.List<UIVertex>();
            for (int i = 0; i < vh.currentVertCount; i++)
            {
                var v = new UIVertex();
                vh.PopulateUIVertex(ref v, i);
                verts.Add(v);
            }
            
            var vertices = verts.Select(v => v.position).ToArray();
            
            ModifyVertices(vertices);
            
            // verts and vertices have the same length and order, so index i matches in both.
            for (int i = 0; i < verts.Count; i++)
            {
                var v = verts[i];
                v.position = vertices[i];
                vh.SetUIVertex(v, i);
            }
        }
    }
}
