/*
 * A grid cell holding a stack of nested frames taken from its children, kept smallest first so
 * that frames[0] is the innermost.
 */
using System;
using System.Collections.Generic;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level110 {

public class Level110Cell: CacheBehaviour
{
	
	public Level110Cell[] _linkedCells;
	
    public List<Level110Frame> frames;

    public override void Start()
    {
		base.Start();
		
        frames = new List<Level110Frame>();

		for(int i = 0; i < _transform.childCount; i++) {
			Level110Frame frame = _transform.GetChild(i).GetComponent<Level110Frame>();
			frames.Add(frame);
		}
    }

    public void SortFrames()
    {
        frames.Sort((x, y) => x.size > y.size ? 1 : -1);
    }
    
	public bool CanReceiveFrame(Level110Frame frame, Level110Frame.Side side)
    {
		if (frames.Count > 0) {
		    // An incoming frame must be smaller than the innermost frame here, and that frame's
		    // opening must face the side it enters from; an empty cell accepts any frame.
		    if(frames[0].size <= frame.size || frames[0].openedSide != side) {
		        return false;
		    }		
		}
		
		return true;
    }
    
    public int GetTotalSize()
    {
        int size = 0;

        foreach (Level110Frame frame in frames) {
            size += frame.size;
        }

        return size;
    }
	
}

}
