// Stand-in for the protein-structure viewer: opens a PDB file and runs a plug-in on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.DirectX;
using ProteinInsightInterface;

public class Atom : IAtom
{
    public string Residue;
    public bool Select;
    public Vector3 PositionTransformed { get; set; }

    public void SetSelect(bool select, bool update)
    {
        Select = select;
    }
}

public class Chain : IChain
{
    public bool Select { get; set; }
    public IList<IAtom> Atoms { get; } = new List<IAtom>();
}

public class Viewer : IProteinInsight, IUtility, IPDB, IModel
{
    public IList<IPDB> PDBs { get { return new IPDB[] { this }; } }
    public IList<IModel> Models { get { return new IModel[] { this }; } }
    public IList<IChain> Chains { get; set; }
    public IUtility Utility { get { return this; } }
    public List<string> Output = new List<string>();
    public List<string> Displays = new List<string>();
    private List<Atom> atoms = new List<Atom>();
    private List<Atom> shown = new List<Atom>();

    // chainIds: the ids of the chains to select
    public Viewer(string file, string chainIds)
    {
        var chains = new Dictionary<char, Chain>();
        foreach (string line in File.ReadLines(file).Where(l => l.StartsWith("ATOM") || l.StartsWith("HETATM")))
        {
            char id = line[21];
            if (!chains.ContainsKey(id))
                chains[id] = new Chain { Select = chainIds.Contains(id) };

            Func<int, float> coord = start => float.Parse(line.Substring(start, 8), CultureInfo.InvariantCulture);
            Atom atom = new Atom
            {
                Residue = id + ":" + line.Substring(17, 3).Trim() + line.Substring(22, 4).Trim(),
                PositionTransformed = new Vector3(coord(30), coord(38), coord(46))
            };
            chains[id].Atoms.Add(atom);
            atoms.Add(atom);
        }

        Chains = chains.Values.ToArray();
    }

    public void SetSelect(bool select, bool update)
    {
        foreach (Atom atom in atoms)
            atom.Select = select;
    }

    public void UpdateSelect()
    {
        shown = atoms.FindAll(a => a.Select);
    }

    // EachResidue: one entry for each residue that holds a shown atom
    public void AddVP(IProteinInsight.IDisplayStyle style)
    {
        Displays.Add(style + ": " + string.Join(" ", shown.Select(a => a.Residue).Distinct()));
    }

    public void OutputMsg(string msg)
    {
        Console.WriteLine(msg);
        Output.Add(msg);
    }

    // No status bar here
    public void SetProgressInStatusBar(int percent)
    {
    }

    // Viewer.exe FILE.pdb PLUGIN.dll CHAINS
    [STAThread]
    public static void Main(string[] args)
    {
        Viewer viewer = new Viewer(args[0], args[2]);
        foreach (Type type in Assembly.LoadFrom(args[1]).GetExportedTypes().Where(t => t.IsClass && typeof(IProteinInsightPlugin).IsAssignableFrom(t)))
        {
            IProteinInsightPlugin plugin = (IProteinInsightPlugin)Activator.CreateInstance(type);
            Console.WriteLine("Plugins > " + plugin.Name);
            plugin.Run(viewer);
        }

        foreach (string display in viewer.Displays)
            Console.WriteLine(display);
    }
}
