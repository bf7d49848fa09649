/*
 * Serves a standalone SVG document instead of an HTML page. Page_Load builds the whole markup as
 * one string, writes it straight to the response stream and ends the response, so nothing else
 * from the page lifecycle is rendered. The markup holds script wrappers that forward load and
 * mouse events to handler functions it does not define itself. It also holds five gradient
 * definitions, a white background and, last, the node markup from Common.NodeXml. The canvas is
 * fixed at 20000 by 1000 units, and the background rectangle matches that size.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using System.IO;
using Kingdee.HR.Base;

using Kingdee.ERP.HRMS.BusinessFacade.BussFuncFacade;
using Kingdee.ERP.HRMS.BusinessFacade.OrganizationalManage;
using Kingdee.ERP.HRMS.BusinessFacade.UserSystem;
using Kingdee.ERP.HRMS.Common;
using Kingdee.ERP.HRMS.Data;
using Kingdee.ERP.HRMS.WebUI;


namespace HrWebUIV92.OrganizationalManage
{
	/// <summary>
	/// SVG画布
	/// </summary>
	public class SVGCanvas :  KDBasePage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{

			PrepareResources(typeof(SVGCanvas));
			
			
			// A negative Expires value marks the response as already expired, so the browser
			// requests the canvas again instead of reusing a cached copy.
			Response.Expires = -9;
			Response.ContentType = "image/svg-xml";
			// Each svg_*1 and node_*1 wrapper calls the same-named function without the 1 suffix
			// inside try/catch. When that target function does not exist, or throws, the event is
			// silently dropped instead of raising a script error. The root svg element binds only
			// the svg_* wrappers; the node_* wrappers are not attached by anything in this string.
			// The white rectangle is emitted before Common.NodeXml because SVG paints later
			// elements on top, so the nodes draw over the background.
			string strResponse ="<?xml version=\"1.0\" standalone=\"no\"?>"+
				"<!--author:liming HR k/3 example company 2003-08-04-->"+
				"<!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 20000303 Stylable//EN\"   "+
				"\"http://www.w3.org/TR/2000/03/WD-SVG-20000303/DTD/svg-20000303-stylable.dtd\"[]>"+
				"<svg id=\"svg\" width=\"20000\" height=\"1000\" onload=\"svg_onload1(evt)\" onmousedown=\"svg_onmousedown1(evt)\" "+
				"onmousemove=\"svg_onmousemove1(evt)\" overflow=\"scroll\" " +
				"onmouseup=\"svg_onmouseup1(evt)\" onclick=\"svg_onclick1(evt)\" xml:space=\"preserve\" xmlns:xlink=\"http://www.w3.org/2000/xlink/namespace/\">" + 
				"<script type=\"text/javascript\" id=\"script\">"+
				"	<![CDATA["+
				"	function svg_onload1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		svg_onload(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	function node_onmousedown1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		node_onmousedown(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	function node_onmouseout1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		node_onmouseout(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	function node_onmouseover1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		node_onmouseover(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	function svg_onmousemove1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		svg_onmousemove(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	function svg_onclick1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		svg_onclick(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	function svg_onmouseup1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		svg_onmouseup(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	function svg_onmousedown1(evt)"+
				"	{"+
				"		try"+
				"		{"+
				"		svg_onmousedown(evt);"+
				"		}"+
				"		catch(e){}"+
				"	}"+
				"	]]>"+
				"	</script>"+
				"<defs id=\"defs\">"+
				"	<linearGradient id=\"linearGradient_1\""+
				"	spreadMethod=\"pad\" gradientUnits=\"objectBoundingBox\">"+
				"				<stop offset=\"0%\" style=\"stop-color:rgb(192,192,192);stop-opacity:1\"/>"+
				"				<stop offset=\"14%\" style=\"stop-color:rgb(255,231,67);stop-opacity:1\"/>"+
				"				<stop offset=\"54%\" style=\"stop-color:rgb(255,255,255);stop-opacity:1\"/>"+
				"				<stop offset=\"71%\" style=\"stop-color:rgb(255,255,192);stop-opacity:1\"/>"+
				"				<stop offset=\"84%\" style=\"stop-color:rgb(255,231,67);stop-opacity:1\"/>"+
				"				<stop offset=\"100%\" style=\"stop-color:rgb(192,192,192);stop-opacity:1\"/>"+
				"	</linearGradient>"+
				"	<linearGradient id=\"linearGradient_2\" x1=\"0%\" y1=\"0%\" x2=\"100%\" y2=\"0%\""+
				"		spreadMethod=\"pad\" gradientUnits=\"objectBoundingBox\">"+
				"		<stop offset=\"0%\" style=\"stop-color:rgb(79,47,79);stop-opacity:1\"/>"+
				"		<stop offset=\"100%\" style=\"stop-color:rgb(255,124,0);stop-opacity:1\"/>"+
				"	</linearGradient>"+
				"	<linearGradient id=\"linearGradient_3\" x1=\"0%\" y1=\"0%\" x2=\"100%\" y2=\"0%\""+
				"		spreadMethod=\"pad\" gradientUnits=\"objectBoundingBox\">"+
				"		<stop offset=\"0%\" style=\"stop-color:rgb(0,128,128);stop-opacity:1\"/>"+
				"		<stop offset=\"10%\" style=\"stop-color:rgb(0,255,255);stop-opacity:1\"/>"+
				"		<stop offset=\"50%\" style=\"stop-color:rgb(255,255,255);stop-opacity:1\"/>"+
				"		<stop offset=\"90%\" style=\"stop-color:rgb(0,255,255);stop-opacity:0.75\"/>"+
				"		<stop offset=\"100%\" style=\"stop-color:rgb(0,192,192);stop-opacity:1\"/>"+
				"	</linearGradient>"+
				"	<linearGradient id=\"linearGradient_4\" x1=\"0%\" y1=\"0%\" x2=\"100%\" y2=\"0%\""+
				"		spreadMethod=\"pad\" gradientUnits=\"objectBoundingBox\">"+
				"		<stop offset=\"0%\" style=\"stop-color:rgb(0,0,192);stop-opacity:0.6\"/>"+
				"		<stop offset=\"40%\" style=\"stop-color:rgb(0,0,128);stop-opacity:1\"/>"+
				"		<stop offset=\"90%\" style=\"stop-color:rgb(0,0,128);stop-opacity:0.9\"/>"+
				"		<stop offset=\"98%\" style=\"stop-color:rgb(255,255,255);stop-opacity:0.8\"/>"+
				"		<stop offset=\"100%\" style=\"stop-color:rgb(192,192,255);stop-opacity:1\"/>"+
				"		<stop offset=\"999%\" style=\"stop-color:rgb(0,0,0);stop-opacity:0.5\"/>"+
				"	</linearGradient>"+
				"	<linearGradient id=\"linearGradient_5\" x1=\"0%\" y1=\"0%\" x2=\"100%\" y2=\"0%\""+
				"		spreadMethod=\"pad\" gradientUnits=\"objectBoundingBox\">"+
				"		<stop offset=\"0%\" style=\"stop-color:rgb(192,192,192);stop-opacity:1\"/>"+
				"		<stop offset=\"14%\" style=\"stop-color:rgb(255,255,192);stop-opacity:1\"/>"+
				"		<stop offset=\"54%\" style=\"stop-color:rgb(255,255,255);stop-opacity:1\"/>"+
				"		<stop offset=\"71%\" style=\"stop-color:rgb(255,255,192);stop-opacity:1\"/>"+
				"		<stop offset=\"84%\" style=\"stop-color:rgb(192,255,214);stop-opacity:1\"/>"+
				"		<stop offset=\"100%\" style=\"stop-color:rgb(192,192,192);stop-opacity:1\"/>"+
				"	</linearGradient>"+
				"</defs>"+
				// 白色背景
				"<rect x=\"0\" y=\"0\" width=\"20000\" height=\"1000\" fill=\"white\"/>"+
				Common.NodeXml+
				"</svg>";
			// Closing the writer flushes the buffered text into Response.OutputStream; writing to
			// the stream directly bypasses normal page rendering.
			System.IO.StreamWriter sw=new StreamWriter(Response.OutputStream);
			sw.Write(strResponse);
			sw.Close();
			// Response.End stops the request here, so no further page output follows the closing
			// svg tag.
			Response.End();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent must run before base.OnInit so that Page_Load is already
			// subscribed to Load when the lifecycle reaches it.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
