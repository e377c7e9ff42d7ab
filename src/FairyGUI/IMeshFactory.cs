/*
 * Declares the single hook through which an implementer fills a VertexBuffer with mesh data.
 */
namespace FairyGUI
{
    public interface IMeshFactory
    {
        void OnPopulateMesh(VertexBuffer vb);
    }
}
