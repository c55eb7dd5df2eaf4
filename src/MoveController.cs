/*
 * Walks the transform toward the point given to MoveToPos at Speed units per second, and stops
 * once within 0.1 units.
 */
using UnityEngine;

public class MoveController : MonoBehaviour
{
    public float Speed;
    Vector3 targetPos;
    bool isMove;
    Vector3 right = new Vector3(-1, 1, 1);
    Vector3 left = new Vector3(1, 1, 1);

    public void MoveToPos(Vector3 pos)
    {
        targetPos = pos;
        isMove = true;
    }
    private void Update()
    {

        if (isMove)
        {
            float dis = Vector3.Distance(targetPos, transform.position);
            if (dis <= 0.1f)
            {
                isMove = false;
                return;
            }
            Vector3 targetDir = targetPos - transform.position;
            Vector3 dir = targetDir.normalized;
            // Faces by x scale as CustomerActor does: -1 when heading toward positive x.
            transform.localScale = dir.x > 0 ? right : left;

            Vector3 inc = dir * Speed * Time.deltaTime;
            // Clamped so the last step lands on the target instead of overshooting.
            if (inc.magnitude > targetDir.magnitude)
            {
                inc = targetDir;
            }
            inc.z -= Speed / 100;
            transform.position += inc;
        }
    }
}
