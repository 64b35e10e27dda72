// Stand-in for the viewer's plug-in interfaces and Managed DirectX's Vector3: called members only.
using System;
using System.Collections.Generic;

namespace ProteinInsightInterface
{
    public interface IProteinInsightPlugin
    {
        void Run(IProteinInsight pi);
        string Name { get; }
    }

    public interface IProteinInsight
    {
        enum IDisplayStyle { EachResidue }

        IList<IPDB> PDBs { get; }
        IUtility Utility { get; }
        void SetSelect(bool select, bool update);
        void UpdateSelect();
        void AddVP(IDisplayStyle style);
    }

    public interface IUtility
    {
        void OutputMsg(string msg);
        void SetProgressInStatusBar(int percent);
    }

    public interface IPDB
    {
        IList<IModel> Models { get; }
    }

    public interface IModel
    {
        IList<IChain> Chains { get; }
    }

    public interface IChain
    {
        bool Select { get; }
        IList<IAtom> Atoms { get; }
    }

    public interface IAtom
    {
        Microsoft.DirectX.Vector3 PositionTransformed { get; }
        void SetSelect(bool select, bool update);
    }
}

namespace Microsoft.DirectX
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }
    }
}
