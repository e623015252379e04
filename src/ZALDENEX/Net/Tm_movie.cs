/*
 * Turns rows holding a single Int32 movie_template_id, read from index 0, into Tm_movie_list
 * objects collected in Tm_movie.items.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_movie:IMsgPack {
public Tm_movie_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_movie_list>(obj);
}
}
public class Tm_movie_list:IMsgPack{
public Int32 movie_template_id;
public void Parse(object[] obj) {
movie_template_id = Convert.ToInt32(obj[0]);
}
}
}
