/*
 * Builds a rope between startPoint and endPoint from prefabs taken in turn. A kinematic anchor
 * piece sits at the start. Then ropePieceCount + 1 pieces are placed at equal steps along the
 * line; each is hinged to the one before it, given a RopeBreak and put on a layer chosen by
 * collideConnected. The last piece is made kinematic and loses its RopeBreak, which fixes both
 * ends. All pieces are grouped under a new object named Rope.
 */
using UnityEngine;

public class RopeCreator : MonoBehaviour
{
    public enum ColliderType { boxCollider, circleCollider }

    public Transform[] modelPrefabs;
    public Transform startPoint;
    public Transform endPoint;
    public int ropePieceCount = 5;
    public bool collideConnected;
    public ColliderType colliderType;

    private int modelIndex;

    public void CreateRope()
    {
        if (modelPrefabs.Length < 1 || !startPoint || !endPoint)
        {
            Debug.Log("Rope Creator setup incomplete!");
            return;
        }

        modelIndex = 0;

        Transform ropeParent = new GameObject().transform;
        ropeParent.name = "Rope";

        Vector3 ropeDirection = endPoint.position - startPoint.position;
        // Example: a 10-unit span with 5 pieces gives 2-unit steps. The loop then places six
        // pieces at 0, 2, 4, 6, 8 and 10 units, and the first of them shares the anchor's
        // position.
        Vector3 ropeStep = ropeDirection / ropePieceCount;

        GameObject ropePiece = CreateRopePieceTemplate(startPoint.position, ropeParent);
        ropePiece.GetComponent<Rigidbody2D>().isKinematic = true;

        // Advances the prefab index, so the first chained piece uses the next prefab in the cycle.
        IncreaseModelIndex();

        for (int i = 0; i <= ropePieceCount; i++)
        {
            GameObject neRopePiece = CreateRopePieceTemplate(startPoint.position + ropeStep * i, ropeParent);

            string layer = collideConnected ? "Rope" : "Hit Player Always";

            neRopePiece.layer = LayerMask.NameToLayer(layer);

            HingeJoint2D hingeJoint = neRopePiece.AddComponent<HingeJoint2D>();
            hingeJoint.connectedBody = ropePiece.GetComponent<Rigidbody2D>();

            if (colliderType == ColliderType.boxCollider)
                hingeJoint.anchor = new Vector2(0, -hingeJoint.GetComponent<BoxCollider2D>().size.y * 0.7f);
            else
                hingeJoint.anchor = (Vector3.up * -hingeJoint.GetComponent<CircleCollider2D>().radius);

            hingeJoint.enableCollision = collideConnected;

            // Aligns the piece's up axis with the rope, so the downward anchor offset points back
            // toward the start and the previous piece.
            neRopePiece.transform.up = ropeDirection.normalized;

            neRopePiece.AddComponent<RopeBreak>();

            ropePiece = neRopePiece;

            IncreaseModelIndex();
        }

        // After the loop, ropePiece is the final piece at endPoint.
        ropePiece.GetComponent<Rigidbody2D>().isKinematic = true;

        DestroyImmediate(ropePiece.GetComponent<RopeBreak>());
    }

    private void IncreaseModelIndex()
    {
        // Wraps around; with 3 prefabs the order is 0, 1, 2, 0, and so on.
        modelIndex++;
        if (modelIndex >= modelPrefabs.Length)
            modelIndex = 0;
    }

    private GameObject CreateRopePieceTemplate(Vector3 position, Transform parent)
    {
        // Uses the prefab's own rotation; CreateRope then re-aims every chained piece, but not the
        // anchor.
        GameObject ropePiece = ((Transform)Instantiate(modelPrefabs[modelIndex], position, modelPrefabs[modelIndex].rotation)).gameObject;
        ropePiece.AddComponent<Rigidbody2D>();

        if (colliderType == ColliderType.boxCollider)
            ropePiece.AddComponent<BoxCollider2D>();
        else
        {
            ropePiece.AddComponent<CircleCollider2D>();
        }

        ropePiece.transform.parent = parent;
        return ropePiece;
    }
}
