/*
 * Meets the cut precollector contract without analysing anything: the element and faces are
 * ignored, and the stored Cuts list is returned.
 */
using System.Collections.Generic;
using QuabeNia.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using QuabeNia.GeometryAnalyzer.Models;

namespace QuabeNia.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts;

public class CutsPrecollectorEmpty : ICutsPrecollector
{
    public List<CutInfo> Cuts { get; set; } = [];
    public List<CutInfo> CollectPossibleCuts(IParsedElement parsedElement, List<FaceInfo> allFacesCur)
    {
        // Each call returns the same list instance, so changes made by a caller also change Cuts.
        return Cuts;
    }
}
