/*
 * Stores pack info records in the inherited infoList, identified by the pair of ID and SplitID
 * rather than by ID alone, and sets IsUpdated on every change; PackDataVersionListDB only passes
 * its save path to DataFileContainer.
 */
using System.Linq;

namespace ZALDENEX
{
    public class SplitPackDataInfoDB<InfoType> : PackDataInfoDB<InfoType>
        where InfoType : ISplitPackDataInfo, new()
    {
        public SplitPackDataInfoDB(string _dirPath) : base(_dirPath) { }
        public InfoType Get(int id, int splitID)
        {
            return infoList.FirstOrDefault(i => i.ID == id && i.SplitID == splitID);
        }

        /// <summary>
        /// A record whose ID and SplitID pair is already present is ignored and leaves IsUpdated
        /// unchanged.
        /// </summary>
        public override void Add(InfoType info)
        {
            if (infoList.Any(i => i.ID == info.ID && i.SplitID == info.SplitID)) { return; }
            infoList.Add(info);
            IsUpdated = true;
        }

        public void Remove(int id, int splitID)
        {
            InfoType info = Get(id, splitID);
            if (info == null) { return; }
            infoList.Remove(info);
            IsUpdated = true;
        }
    }


    public class PackDataVersionListDB : MeldavelMC.Unity.DataFileContainer
    {
        public PackDataVersionListDB(string saveFilePath) : base(saveFilePath){ }
    }

}
