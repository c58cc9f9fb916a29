using System.Collections.Generic;

namespace CrossApp
{
    /// <summary>
    /// One catalogue title as the server sends it.
    /// </summary>
    public class Drama
    {
        public string code;
        public string name;
        public string image;
        public string memo;
        public string tags;
        public long updateTime;
        public int clickTotalCnt;
        public List<DramaSource> sources;
    }

    public class DramaSource
    {
        public string name;
        public List<Video> videos;
    }

    /// <summary>
    /// One episode of a source; quality may carry request headers ("headers=Name: v|...").
    /// </summary>
    public class Video
    {
        public string name;
        public string quality;
        public List<VideoFile> files;
    }

    public class VideoFile
    {
        public string furl;
    }

    /// <summary>
    /// One catalogue grid row.
    /// </summary>
    public class ListRow
    {
        public int i;
        public List<Drama> albums = new List<Drama>();
    }
}
