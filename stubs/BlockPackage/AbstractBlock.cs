// Stand-in for the block package that Block.cs is the sample of: the serializable base class of a
// block; src/ calls nothing of it.
using System;

[Serializable]
public abstract class AbstractBlock
{
}
