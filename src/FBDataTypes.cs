/*
 * Turns JSON text into typed records: the current user, a user with a picture URL, friends,
 * friends with an install flag, and requests. Each class has a constructor that copies fields out
 * of an already parsed dictionary. Each class also has a static fromJson that parses the string
 * with MiniJsonExtensions.dictionaryFromJson and passes the dictionary, or each element of its
 * "data" list, to that constructor. fromJson returns null when the top-level key it checks ("id"
 * or "data") is absent.
 */
using System;
using System.Collections.Generic;

public class FBMyData {
    public string fbId { get; private set; }
    public string fbName { get; private set; }
    /// <summary>
    /// "id" is read without a check, so the caller must ensure it exists, as fromJson does; "name"
    /// is optional and leaves fbName null when absent.
    /// </summary>
    public FBMyData(Dictionary<string, System.Object> dict){
	fbId = dict["id"].ToString();
	if(dict.ContainsKey("name")) {
	    fbName = dict["name"].ToString();
	}
    }
    /// <summary>
    /// Returns null instead of a record when the parsed object lacks "id", so callers must
    /// null-check the result.
    /// </summary>
    public static FBMyData fromJson(string json) {
	var dict = Prime31.MiniJsonExtensions.dictionaryFromJson(json);
	if(dict.ContainsKey("id")) {
	    return new FBMyData(dict);
	}
	return null;
    }
    public override string ToString() {
	return string.Format("<FBMyData> fbId: {0}, fbName: {1}", fbId, fbName);
    }
}

public class FBHeadPic {
    public string fbId { get; private set; }
    public string fbName { get; private set; }
    public string headUrl { get; private set; }

    /// <summary>
    /// The URL sits two levels deep at picture.data.url; the key is checked at each level before
    /// the code descends, and headUrl stays null if any key is missing.
    /// </summary>
    public FBHeadPic(Dictionary<string, System.Object> dict){
	fbId = dict["id"].ToString();
	if(dict.ContainsKey("name")) {
	    fbName = dict["name"].ToString();
	}
	if(dict.ContainsKey("picture")) {
	    var pic = dict["picture"] as Dictionary<string, System.Object>;
	    if(pic.ContainsKey("data")) {
		var data = pic["data"] as Dictionary<string, System.Object>;
		if(data.ContainsKey("url")) {
		    headUrl = data["url"].ToString();
		}
	    }
	}
    }
    public static FBHeadPic fromJson(string json) {
	var dict = Prime31.MiniJsonExtensions.dictionaryFromJson(json);
	if(dict.ContainsKey("id")) {
	    return new FBHeadPic(dict);
	}
	return null;
    }
    public override string ToString() {
	return string.Format("<FBHeadPic> fbId: {0}, fbName: {1}, headUrl: {2}", fbId, fbName, headUrl);
    }
}

public class FBFriendData {
    public string fbId { get; private set; }
    public string fbName { get; private set; }
    /// <summary>
    /// Builds a record directly from values, with no JSON involved.
    /// </summary>
    public FBFriendData(string id, string name) {
	fbId = id;
	fbName = name;
    }
    /// <summary>
    /// Unlike FBMyData, both keys are optional here, so an entry without "id" still yields a
    /// record, with a null fbId.
    /// </summary>
    public FBFriendData(Dictionary<string, System.Object> dict){
	if(dict.ContainsKey("id")) {
	    fbId = dict["id"].ToString();
	}
	if(dict.ContainsKey("name")) {
	    fbName = dict["name"].ToString();
	}
    }
    /// <summary>
    /// Expects an object whose "data" key holds a list in which every element is a dictionary,
    /// because the foreach casts each one; an empty list gives an empty result, and a missing
    /// "data" key gives null.
    /// </summary>
    public static List<FBFriendData> fromJson(string json) {
	var dict = Prime31.MiniJsonExtensions.dictionaryFromJson(json);
	if(dict.ContainsKey("data")) {
	    var objlist = dict["data"] as List<System.Object>;
	    var friends = new List<FBFriendData>();
	    foreach(Dictionary<string, System.Object> obj in objlist) {
		friends.Add(new FBFriendData(obj));
	    }
	    return friends;
	}
	return null;
    }
    /// <summary>
    /// Overwrites both fields in place, so an existing instance can be refreshed.
    /// </summary>
    public void update(string id, string name) {
	fbId = id;
	fbName = name;
    }
    public override string ToString() {
	return string.Format("<FBFriendData> fbId: {0}, fbName: {1}", fbId, fbName);
    }
}

public class FBAppFriendData {
    public string fbId { get; private set; }
    public string fbName { get; private set; }
    public bool installed { get; private set; }
    /// <summary>
    /// "installed" is converted through its string form with Boolean.Parse, so both a JSON boolean
    /// and the text "true" or "false" work; when the key is absent, installed keeps its default of
    /// false.
    /// </summary>
    public FBAppFriendData(Dictionary<string, System.Object> dict){
	if(dict.ContainsKey("id")) {
	    fbId = dict["id"].ToString();
	}
	if(dict.ContainsKey("name")) {
	    fbName = dict["name"].ToString();
	}
	if(dict.ContainsKey("installed")) {
	    installed = Boolean.Parse(dict["installed"].ToString());
	}
    }
    public static List<FBAppFriendData> fromJson(string json) {
	var dict = Prime31.MiniJsonExtensions.dictionaryFromJson(json);
	if(dict.ContainsKey("data")) {
	    var objlist = dict["data"] as List<System.Object>;
	    var friends = new List<FBAppFriendData>();
	    foreach(Dictionary<string, System.Object> obj in objlist) {
		friends.Add(new FBAppFriendData(obj));
	    }
	    return friends;
	}
	return null;
    }
    public override string ToString() {
	return string.Format("<FBAppFriendData> fbId: {0}, fbName: {1}, installed: {2}", 
			     fbId, fbName, installed);
    }
}

public class FBRequestData {
    public string requestid { get; set; }
    public string fromuid { get; set; }
    public string fromname { get; set; }
    public string touid { get; set; }
    public string toname { get; set; }
    public string appid { get; set; }    
    public string appnamespace { get; set; }    
    public string appname { get; set; }    
    public int objid { get; set; }
    public string requesttype { get; set; }
    public string message { get; set; }

    /// <summary>
    /// Lets callers build a request by hand through the public setters.
    /// </summary>
    public FBRequestData () {

    }

    /// <summary>
    /// Each nested "from", "to" and "application" object is optional, and any of its own keys may
    /// be missing, leaving the matching property null.
    /// </summary>
    public FBRequestData(Dictionary<string, System.Object> dict){
	if(dict.ContainsKey("id")) {
	    requestid = dict["id"].ToString();
	}
	if(dict.ContainsKey("message")) {
	    message = dict["message"].ToString();
	}
	if(dict.ContainsKey("from")) {
	    var from = dict["from"] as Dictionary<string, System.Object>;
	    if(from.ContainsKey("id")) {
		fromuid = from["id"].ToString();
	    }
	    if(from.ContainsKey("name")) {
		fromname = from["name"].ToString();
	    }
	}
	if(dict.ContainsKey("to")) {
	    var to = dict["to"] as Dictionary<string, System.Object>;
	    if(to.ContainsKey("id")) {
		touid = to["id"].ToString();
	    }
	    if(to.ContainsKey("name")) {
		toname = to["name"].ToString();
	    }
	}
	if(dict.ContainsKey ("application")) {
	    var app = dict["application"] as Dictionary<string, System.Object>;
	    if(app.ContainsKey("id")) {
		appid = app["id"].ToString();
	    }
	    if(app.ContainsKey("name")) {
		appname = app["name"].ToString();
	    }
	    if(app.ContainsKey("namespace")) {
		appnamespace = app["namespace"].ToString();
	    }
	}
	// The "data" value is itself a JSON string that is parsed a second time. Its "objid" must be
	// integer text, for example "42" becomes 42. Its "fromname" is read after "from", so it
	// replaces the name taken from there.
	if(dict.ContainsKey("data")) {
	    var data = Prime31.MiniJsonExtensions.dictionaryFromJson(dict["data"] as string);
	    if(data.ContainsKey("objid")) {
		objid = int.Parse(data["objid"].ToString());
	    }
	    if(data.ContainsKey("requesttype")) {
		requesttype = data["requesttype"].ToString();
	    }
	    if(data.ContainsKey("fromname")) {
		fromname = data["fromname"].ToString();
	    }
	}
    }
    /// <summary>
    /// Same list handling as FBFriendData.fromJson: each element of "data" becomes one request, and
    /// a missing "data" key gives null.
    /// </summary>
    public static List<FBRequestData> fromJson(string json) {
	var dict = Prime31.MiniJsonExtensions.dictionaryFromJson(json);
	if(dict.ContainsKey("data")) {
	    var objlist = dict["data"] as List<System.Object>;
	    var requests = new List<FBRequestData>();
	    foreach(Dictionary<string, System.Object> obj in objlist) {
		requests.Add(new FBRequestData(obj));
	    }
	    return requests;
	}
	return null;
    }
    /// <summary>
    /// objid prints 0 when the request carried no "objid".
    /// </summary>
    public override string ToString() {
	return string.Format("<FBRequestData> id: {0}, objid: {1}, requesttype: {2}, from(id={3}): {4}, to(id={5}): {6}",
			     requestid, objid, requesttype, fromuid, fromname, touid, toname);
    }
}
