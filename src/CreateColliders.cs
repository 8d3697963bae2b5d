/*
 * Builds a row of Waypoint objects along the spline of the inherited SplinePath. It collects
 * numbered scene objects into path and fills sequence. It then instantiates a Waypoint prefab at
 * each sequence point under the ColliderCheck object and copies speed, trigger, scale and tag from
 * the source waypoint. Finally it turns the points toward later ones. Each step appends a label to
 * status, which OnGUI shows on screen.
 */
using UnityEngine;
using System;

public class CreateColliders : SplinePath {

	public bool show = false;
	public bool active = true;

	public string m_waypointPreName = "Collider";
	public string m_waypointFolder = "WP_";

	private Transform parent;
	public String status = String.Empty;


	
	/// <summary>
	/// The whole build runs in Awake, before any Start, and only when active is set.
	/// </summary>
	protected override void  Awake ()
	{
		if (active)
			Init ();

	}
	// Use this for initialization
	void Start () 
	{
		status += "Start   ";
	}
	
	protected virtual void  OnDrawGizmos ()
	{
		if (active)
		{
			// In edit mode, gizmos draw always; in play mode, they draw only when show is set.
			// Path and sequence are rebuilt on each draw so scene edits show up.
			if( !Application.isPlaying || show ) 
			{
				FillPath();
				FillSequence();
				DrawGizmos();
			}
		}
	}

	void Init ()
	{


			// FillPath has to run before RenamePathObjects, because renaming with "_original"
			// stops the name lookups from finding the source objects.
			FillPath();
			FillSequence();
			parent = GameObject.Find("ColliderCheck").transform;
			RenamePathObjects();
			CreateNewWaypoints();
			ReArrangeWayPoints();
			DestroyUselessWayPoints();

	}
	void CreateNewWaypoints()
	{
		int localIndex = 0;
		
		// The Waypoint prefab lies in a Resources folder, so a built player loads it as the editor does.
		GameObject waypointTemplate= Resources.Load("Waypoint") as GameObject;
		
		status += "new Waypoints created   ";
		
		foreach ( Vector3 controlVector in sequence) 
		{
			localIndex++;
			
			// With loop set, the last sequence entry gets no waypoint. Without it, every entry
			// does.
			if (localIndex< sequence.Count || !this.loop)
			{
				GameObject newWayPoint = Instantiate (waypointTemplate) as GameObject;
				
				newWayPoint.transform.position = controlVector;
				newWayPoint.name = m_waypointPreName + localIndex.ToString();
				
				newWayPoint.transform.parent = parent;
				CopyParameters(ref newWayPoint, localIndex);
				
			}		
		}
	}
	
	void  CopyParameters (ref GameObject waypoint ,int  newIndex)
	{
		
		int originalIndex;
		
		// Finds the source waypoint as newIndex divided by (steps + 1), rounded up. For example,
		// with steps = 3, new points 1 to 4 map to source 1, and point 5 maps to source 2.
		int remainder = newIndex % (steps + 1);
		if (remainder == 0)
		{
			originalIndex = newIndex / (steps + 1);
		}
		else
		{
			originalIndex = 1 + newIndex / (steps + 1);
		}
		
		
		AIWaypoint oldWayPoint = ( path[originalIndex-1].GetComponent("AIWaypoint") ) as AIWaypoint;
		AIWaypoint newWayPoint = (waypoint.GetComponent("AIWaypoint") as AIWaypoint);
		
		newWayPoint.speed = oldWayPoint.speed; 
		
		newWayPoint.useTrigger = oldWayPoint.useTrigger;
		
		if ( newWayPoint.useTrigger )
		{
			BoxCollider boxCollider = waypoint.AddComponent<BoxCollider>();
			
			boxCollider.isTrigger = true;
			// Layer 2 is Unity's Ignore Raycast layer, so the trigger box does not block raycasts.
			waypoint.layer = 2;
			
			
		}
		

		waypoint.transform.localScale = path[originalIndex-1].localScale ;
		

		waypoint.tag =  path[originalIndex-1].gameObject.tag;
		
	}
	
	void RenamePathObjects()
	{
		foreach (Transform point in path)
		{
			point.gameObject.name = point.gameObject.name + "_original";
			
		}
	}
	
	void ReArrangeWayPoints()
	{
		int newPointIndex = 1;
		GameObject prevPoint;
		GameObject currentPoint;
		
		status += "ReArrangeWayPoints   ";
		
		foreach (Vector3 controlVector in sequence) 
		{
			string currentName = "/" + m_waypointFolder + "/" + m_waypointPreName + newPointIndex.ToString();
			currentPoint = GameObject.Find(currentName);
			
			// From the third index on, point n - 2 is turned to face point n.
			if ( newPointIndex > 2 )
			{
				string previousName = "/" + m_waypointFolder + "/" + m_waypointPreName + (newPointIndex - 2).ToString();
				prevPoint = GameObject.Find(previousName);
				
				if (prevPoint != null && currentPoint != null )
				{
					prevPoint.transform.LookAt(currentPoint.transform);
				}
			}
			
			
			// At the first index with no object, point n - 1 is turned toward point 1.
			if (newPointIndex > 2 && currentPoint == null )
			{
				string lastPositionName = "/" + m_waypointFolder + "/" + m_waypointPreName + (newPointIndex - 1).ToString();
				GameObject lastSecondPoint = GameObject.Find(lastPositionName);
				
				string firstPositionName = "/" + m_waypointFolder + "/" + m_waypointPreName + "1";
				GameObject firstPoint = GameObject.Find(firstPositionName);
				
				lastSecondPoint.transform.LookAt(firstPoint.transform);
				
				
				
			}
			
			newPointIndex++;
		}
		
	}
	void DestroyUselessWayPoints()
	{
	}
	
	void FillPath ()
	{
		bool notEmpty = true;
		int newPointIndex = 1;
		
		status += "FillPath   ";
		
		path.Clear();
		// Lookup stops at the first missing number, so a gap in the numbering ends the path. With
		// no object numbered 1, the path stays empty.
		while (notEmpty)
		{
			GameObject wayPoint;
			string currentName = "/" + m_waypointFolder + "/" + m_waypointPreName + newPointIndex.ToString();
			
			wayPoint = GameObject.Find(currentName);
			
			if (wayPoint != null)
			{
				
				path.Add( wayPoint.transform);
				newPointIndex++;
				
			}
			else
			{
				notEmpty = false;
			}
		}
	}
	
	void SetRenderer (bool active)
	{
		bool notEmpty = true;
		int newPointIndex = 1;
		
		// This empties path as well, so FillPath has to run again before path is read.
		path.Clear();
		while (notEmpty)
		{
			GameObject wayPoint;
			string currentName = "/" + m_waypointFolder + "/" + m_waypointPreName + newPointIndex.ToString();
			
			wayPoint = GameObject.Find(currentName);
			
			if (wayPoint != null)
			{
				wayPoint.renderer.enabled = active;
				newPointIndex++;
				
			}
			else
			{
				notEmpty = false;
			}
		}
	}
	
	void OnGUI ()
	{
		GUI.Button( new Rect(200, 50,400, 50) ,status);
	}
}
