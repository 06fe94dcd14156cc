<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="tsbInspect.Web.FrmtsbInspect_tsbInspect.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
 <title>補助項目審查</title>
 <script src="../node_modules/jquery/dist/jquery.min.js"></script>
 <script src="../node_modules/block-ui/jquery.blockUI.js"></script>
</head>
<body>
<form id="form1" runat="server">
 <asp:ScriptManager runat="server" />
 <asp:ObjectDataSource ID="ODS_codDepartName" runat="server" TypeName="ShareTable.DAO.codDepartNameDAO" SelectMethod="getList" />
 <asp:ObjectDataSource ID="ODS_GridView" runat="server" TypeName="ShareTable.DAO.tsbInspectDAO" SelectMethod="getList">
  <SelectParameters><asp:SessionParameter Name="SearchValue" SessionField="SearchValue" /></SelectParameters>
 </asp:ObjectDataSource>
 <asp:Panel ID="pnlSearch" runat="server">
  文號 <asp:TextBox ID="txttsbApplyWordNum" runat="server" />
  執行單位 <asp:DropDownList ID="ddltsbWorkUnitNo" runat="server" DataSourceID="ODS_codDepartName" DataTextField="dptName" DataValueField="dptNo" AppendDataBoundItems="true"><asp:ListItem /></asp:DropDownList>
  計畫 <asp:DropDownList ID="ddltsbPlanCode" runat="server" />
  狀態 <asp:DropDownList ID="ddlStatus" runat="server">
   <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="N">未審</asp:ListItem><asp:ListItem Value="1">通過</asp:ListItem><asp:ListItem Value="0">不通過</asp:ListItem>
  </asp:DropDownList>
  名稱 <asp:TextBox ID="txttsbTrustSubsidyName" runat="server" />
  <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
  <asp:Button ID="btnSearchClear" runat="server" Text="清除" OnClick="btnSearchClear_Click" />
 </asp:Panel>
 <asp:Button ID="btnSave" runat="server" Text="儲存" OnClick="btnSave_Click" OnClientClick="$.blockUI();" />
 <input type="hidden" id="hdfMenuID" runat="server" />
 <asp:Panel ID="divPagination" runat="server">
  <asp:GridView ID="GridView1" runat="server" DataSourceID="ODS_GridView" AutoGenerateColumns="false" AllowPaging="true" PageSize="<%# PageSetting.PageSize %>" OnRowDataBound="GridView1_RowDataBound">
   <Columns>
    <asp:TemplateField HeaderText="通過"><ItemTemplate>
     <asp:CheckBox ID="chk_yes" runat="server" />
     <asp:HiddenField ID="hdftsbYear" runat="server" Value='<%# Eval("tsbYear") %>' />
     <asp:HiddenField ID="hdftsbApplyNo" runat="server" Value='<%# Eval("tsbApplyNo") %>' />
     <asp:HiddenField ID="hdftsbApplySeq" runat="server" Value='<%# Eval("tsbApplySeq") %>' />
     <asp:HiddenField ID="hdftsbDecideNo" runat="server" Value='<%# Eval("tsbDecideNo") %>' />
    </ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="不通過"><ItemTemplate><asp:CheckBox ID="chk_no" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField HeaderText="申請文號" DataField="tsbApplyWordNum" />
    <asp:TemplateField HeaderText="序號"><ItemTemplate><asp:Label ID="lbltsbDecideSeq" runat="server" Text='<%# Eval("tsbDecideSeq") %>' /></ItemTemplate></asp:TemplateField>
    <asp:TemplateField HeaderText="執行單位"><ItemTemplate><%# FormatDepName(Eval("tsbWorkUnitNo") as string) %></ItemTemplate></asp:TemplateField>
    <asp:BoundField HeaderText="計畫" DataField="tsbPlanCode" />
    <asp:BoundField HeaderText="委辦補助名稱" DataField="tsbTrustSubsidyName" />
    <asp:BoundField HeaderText="核定金額" DataField="核定金額" />
   </Columns>
  </asp:GridView>
 </asp:Panel>
</form>
</body>
</html>
