/*
 * Finds the contact surface between two chains. It asks the user for a contact distance, collects
 * the selected chains across all loaded structures and models, and requires exactly two. For each
 * chain in turn, it clears the selection and selects every atom lying closer than that distance to
 * any atom of the other chain. It then refreshes the selection and adds a per-residue display of
 * it. Any exception is caught and written to the program's message output.
 */
using System;
using System.Windows.Forms;
using ProteinInsightInterface;
using Microsoft.DirectX;
using IDisplayStyle = ProteinInsightInterface.IProteinInsight.IDisplayStyle;

namespace ProteinInsightPlugin
{
    // 插件名称（类名，可以与文件名不一致）
    public class MyPlugin : MarshalByRefObject, IProteinInsightPlugin
    {
        // 主函数
        public void Run(IProteinInsight pi)
        {
            try
            {
                // 创建对话框
                InputDialog ID = new InputDialog();

                // 如果点“Cancel”按钮，则退出Run
                if (ID.ShowDialog() == DialogResult.Cancel)
                    return;

                double contactLen = ID.contactLen;
                int chainCount = 0;
                // Three slots let a third selected chain be recorded, so selecting more than two
                // can be detected and rejected; the loops stop at three, which keeps the index
                // inside the array.
                IChain[] selChain = new IChain[3];

                for (int i = 0; i < pi.PDBs.Count; ++i)
                {
                    for (int j = 0; j < pi.PDBs[i].Models.Count; ++j)
                    {
                        for (int k = 0; k < pi.PDBs[i].Models[j].Chains.Count; ++k)
                        {
                            if (pi.PDBs[i].Models[j].Chains[k].Select)
                            {
                                selChain[chainCount] = pi.PDBs[i].Models[j].Chains[k];
                                chainCount++;

                                if (chainCount >= 3)
                                    break;
                            }
                        }

                        if (chainCount >= 3)
                            break;
                    }

                    if (chainCount >= 3)
                        break;
                }

                // Zero, one or three-or-more selected chains all end here with the same message.
                if (chainCount != 2)
                {
                    String str = "Select two chains.";
                    pi.Utility.OutputMsg(str);
                    MessageBox.Show(str);
                    return;
                }

                // 复位
                pi.SetSelect(false, true);

                for (int i = 0; i < selChain[0].Atoms.Count; ++i)
                {
                    // Integer percentage of atoms processed: with 200 atoms, the first gives
                    // 1*100/200 = 0 and the last gives 200*100/200 = 100.
                    pi.Utility.SetProgressInStatusBar((i + 1) * 100 / selChain[0].Atoms.Count);

                    for (int j = 0; j < selChain[1].Atoms.Count; ++j)
                    {
                        Vector3 vector = selChain[0].Atoms[i].PositionTransformed - selChain[1].Atoms[j].PositionTransformed;
                        // The comparison is strict, so an atom exactly at the contact distance is
                        // not selected; transformed positions are compared, so the current
                        // placement of each chain counts.
                        if (vector.Length() < contactLen)
                            selChain[0].Atoms[i].SetSelect(true, false);
                    }
                }

                // 更新Select类型显示
                pi.UpdateSelect();

                // 添加显示，参数说明显示类型
                pi.AddVP(IDisplayStyle.EachResidue);

                // 复位
                pi.SetSelect(false, true);

                // The same search with the chains swapped, giving the second chain's contact atoms
                // their own display.
                for (int i = 0; i < selChain[1].Atoms.Count; ++i)
                {
                    pi.Utility.SetProgressInStatusBar((i + 1) * 100 / selChain[1].Atoms.Count);

                    for (int j = 0; j < selChain[0].Atoms.Count; ++j)
                    {
                        Vector3 vector = selChain[1].Atoms[i].PositionTransformed - selChain[0].Atoms[j].PositionTransformed;
                        if (vector.Length() < contactLen)
                            selChain[1].Atoms[i].SetSelect(true, false);
                    }
                }

                // 更新Select类型显示
                pi.UpdateSelect();

                // 添加显示，参数说明显示类型
                pi.AddVP(IDisplayStyle.EachResidue);
            }
            catch (Exception ex)
            {
                // 输出错误信息
                pi.Utility.OutputMsg(ex.ToString());
            }
        }

        // 在“插件”菜单中的名称，也可以直接在此处写满足需求的字符串
        public string Name
        {
            // This text is the entry shown in the plugin menu.
            get { return "Find Contact Surface"; }
        }
    }
}
