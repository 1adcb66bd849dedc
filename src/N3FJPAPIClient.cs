// SKELETON: replaced by its area's work.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    public static class N3FJPAPIClient
    {
        public static void AddDirect(string flag) { }
        public static void CheckMasterFileForEntity(string entity, Label lblDialogue, string field) { }
    }
}
