using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Point
{
    public int ID;

    public GameObject P;

    public GameObject A1;

    public GameObject A2; 

    /// <summary>
    /// Builds one chain point from three templates. A1 is raised by kuan and A2 is lowered by kuan.
    /// P is then placed at x = id * 10.
    /// </summary>
    public static Point Ini(int id, GameObject p, GameObject a1, GameObject a2,float kuan)
    {
        var point = new Point();

        point.P = GTool.addChild(p);point.P.name = "P";
        point.A1 = GTool.addChild(a1, point.P.transform);
        
        float a1Y = point.A1.transform.position.y+kuan;

        var position = point.A1.transform.position;
        position.y = a1Y;
        point.A1.transform.position = position;

        point.A2 = GTool.addChild(a2, point.P.transform);
        float a2Y = point.A2.transform.position.y+kuan*-1;
        position = point.A2.transform.position;
        position.y = a2Y;
        point.A2.transform.position = position;

        point.ID = id;
        // Points are spaced 10 units apart along x, so id 3 sits at x = 30.
        int x = id * 10;
        position = point.P.transform.position;
        position.x = x;
        point.P.transform.position = position;

        return point;
    }

    public virtual void DrawLink(Point point)
    {
        Gizmos.DrawLine(P.transform.position,point.P.transform.position);
        Gizmos.DrawLine(A1.transform.position, point.A1.transform.position);
        Gizmos.DrawLine(A2.transform.position, point.A2.transform.position);

        Gizmos.DrawLine(A2.transform.position, P.transform.position);
        Gizmos.DrawLine(A1.transform.position, P.transform.position);
    }

    /// <summary>
    /// Puts A1 and A2 on the bisector of the directions to both neighbours, kuan away from P on
    /// opposite sides. If the neighbours are collinear with P, v1 + v2 is zero and the offset is
    /// taken across the chain instead.
    /// </summary>
    public virtual void CheckPoint_A(Point pointlast,Point pointnext,float kuan)
    {
        // This is the angle between the two positions as vectors from the world origin, not
        // between the neighbours.
        var angle = Vector3.Angle(P.transform.position, pointlast.P.transform.position);

        Vector3 v1, v2,vc;
        v1 = P.transform.position- pointlast.P.transform.position;
        v2 =P.transform.position - pointnext.P.transform.position;
        v1.Normalize();
        v2.Normalize();
        vc = v1 + v2;
        if (vc == Vector3.zero)
            vc = new Vector3(v1.y, -v1.x, 0);
        vc.Normalize();
        vc = vc * kuan;
        // Below 45 degrees the offset is flipped, which swaps the side each of A1 and A2 lands on.
        if (!(angle >= 45)) 
            vc *= -1;

        A1.transform.position = P.transform.position + vc;
        A2.transform.position = P.transform.position - vc;
    }
}

[System.Serializable]
public class Link : MonoBehaviour
{
    public GameObject P_P;
    public GameObject P_A1;
    public GameObject P_A2;

	public Link ()
    {
        Count = 6;
        kuan = 3;
        Points = new List<Point>();
	}

    public int Count;

    public float kuan;

    public bool DrawLinks;

    public List<Point> Points;

    // Use this for initialization
    public virtual void Start () {
        for (int i = 0; i < Count; i++)
        {
            Points.Add(Point.Ini(i, P_P, P_A1, P_A2,kuan));
        }
	}
	
	// Update is called once per frame
	public virtual void Update () {
        CheckPoint_A();
    }

    public virtual void OnDrawGizmos()
    {
        if (Points != null&&DrawLinks)
        {
            Gizmos.color = Color.blue;
            // Each point links to its successor, so the points that Start made draw one segment
            // fewer; before Start there are none.
            for (int i = 0; i < Points.Count - 1; i++)
            {
                Points[i].DrawLink(Points[i+1]);
            }
        }
    }

    public virtual void CheckPoint_A()
    {
        // The first and last points lack a neighbour on one side, so they keep the offsets set in
        // Ini.
        for (int i = 1; i < Count-1; i++)
        {
            Points[i].CheckPoint_A(Points[i-1],Points[i+1],kuan);
        }
    }
}
