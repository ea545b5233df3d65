/*
 * Serializable list of fighter entries, each a level and an open flag.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListFighter
{
    public List<InfoFighter> List = new List<InfoFighter>();
}

[Serializable]
public class InfoFighter
{
    public int Level;
    public bool Open;
}
